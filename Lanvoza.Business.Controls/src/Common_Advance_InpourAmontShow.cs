/*
 * A Literal that shows the Balance decimal from view state. At render time the value is formatted
 * through Formatter.FormatMoneyForAdmin, and the control's ID is fixed.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.SystemServices;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_InpourAmontShow : Literal
    {
        public const string TagID = "lit_Common_Advance_InpourAmontShow";

        public Common_Advance_InpourAmontShow()
        {
            base.ID = "lit_Common_Advance_InpourAmontShow";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Text is replaced on each render, so only the formatted Balance is written out.
            this.Text = Formatter.FormatMoneyForAdmin(this.Balance);
            base.Render(writer);
        }

        [Browsable(false)]
        public decimal Balance
        {
            get
            {
                // The getter unboxes the view-state entry with no default, so Balance must be set
                // before rendering.
                return (decimal) this.ViewState["Balance"];
            }
            set
            {
                this.ViewState["Balance"] = value;
            }
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
    }
}
