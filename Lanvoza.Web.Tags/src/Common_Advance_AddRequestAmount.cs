/*
 * Literal that shows a decimal Balance, kept in view state and formatted by
 * Sales.FormatMoneyForAdmin at render time; the ID is fixed to TagID.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SalesManagement.Components;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestAmount : Literal
    {
        public const string TagID = "lit_Common_Advance_AddRequestAmount";

        public Common_Advance_AddRequestAmount()
        {
            base.ID = "lit_Common_Advance_AddRequestAmount";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Replaces any Text with the formatted balance, so Balance must be set before
            // rendering.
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
                // Unboxes the stored value directly, so reading before any set fails instead of
                // giving zero.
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
