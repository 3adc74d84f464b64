/*
 * A Button with a fixed ID. When no Text has been set, its caption falls back at render time to
 * IDS_Button_QueryBalanceDetails_OK from the MyBalanceDetails global resources.
 */
namespace Lanvoza.Business.Controls
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AccountListButton : Button
    {
        public const string TagID = "btn_Common_Advance_AccountListButton";

        public Common_Advance_AccountListButton()
        {
            base.ID = "btn_Common_Advance_AccountListButton";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Only a null or empty Text is replaced, so a caption set in markup or code is kept.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("MyBalanceDetails", "IDS_Button_QueryBalanceDetails_OK");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Ignored, so the ID stays the TagID value.
            set
            {
            }
        }
    }
}
