/*
 * Literal with a fixed ID that shows its Balance, stored in view state so it survives postbacks,
 * formatted by Sales.FormatMoney each time it renders.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SalesManagement.Components;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_FrozenMoney : Literal
    {
        public const string TagID = "lit_Common_Advance_FrozenMoney";

        public Common_Advance_FrozenMoney()
        {
            base.ID = "lit_Common_Advance_FrozenMoney";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Formatting at render time means the latest Balance set during the request is the one
            // written out.
            this.Text = Sales.FormatMoney(this.Balance);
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
                // No fallback value: reading before any set fails.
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
