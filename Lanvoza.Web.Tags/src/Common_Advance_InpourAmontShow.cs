/*
 * Literal that shows Balance through Sales.FormatMoneyForAdmin at render time, with its ID fixed
 * to TagID; unlike the other balance literals it falls back to zero when no Balance was set.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SalesManagement.Components;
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
            this.Text = Sales.FormatMoneyForAdmin(this.Balance);
            base.Render(writer);
        }

        [Browsable(false)]
        public decimal Balance
        {
            set
            {
                this.ViewState["Balance"] = value;
            }
            get
            {
                // A missing view-state entry returns 0 instead of unboxing null, so rendering
                // works even if Balance was never assigned.
                if (this.ViewState["Balance"] != null)
                {
                    return (decimal) this.ViewState["Balance"];
                }
                return 0M;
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
