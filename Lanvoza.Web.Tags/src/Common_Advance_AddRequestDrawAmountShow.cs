/*
 * Literal that renders the view-state Balance through Sales.FormatMoneyForAdmin, replacing
 * whatever Text it held, with the ID fixed to TagID.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SalesManagement.Components;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestDrawAmountShow : Literal
    {
        public const string TagID = "lit_Common_Advance_AddRequestDrawAmountShow";

        public Common_Advance_AddRequestDrawAmountShow()
        {
            base.ID = "lit_Common_Advance_AddRequestDrawAmountShow";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Formatting happens here rather than in the setter, so the last Balance assigned
            // before rendering is the one shown.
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
                // No default is supplied: Balance has to be assigned before this getter runs.
                return (decimal) this.ViewState["Balance"];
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
