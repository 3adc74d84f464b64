/*
 * A Literal that renders a money amount. Balance is kept in view state, and Render turns it into
 * Text through Formatter.FormatMoneyForAdmin just before output.
 */
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Advance_UsableBalance : Literal
    {
        public const string TagID = "lit_Common_Advance_UsableBalance";

        public Common_Advance_UsableBalance()
        {
            base.ID = TagID;
        }
        public override string ID
        {
            get { return base.ID; }
            set { }
        }
        [Browsable(false)]
        public decimal Balance
        {
            // Render expects a value here, since the getter casts the stored object straight to
            // decimal.
            get { return (decimal)ViewState["Balance"]; }
            set { ViewState["Balance"] = value; }
        }
        protected override void Render(HtmlTextWriter writer)
        {
            Text = Formatter.FormatMoneyForAdmin(this.Balance);
            base.Render(writer);
        }
    }
}
