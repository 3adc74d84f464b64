/*
 * Button with a fixed ID whose caption falls back, at render time, to the
 * IDS_Button_QueryBalanceDetails_OK entry of the MyBalanceDetails global resources when no text
 * was given.
 */
namespace Lanvoza.Web.Tags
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
            // Ignores every assigned value, so markup cannot rename the control away from TagID.
            set
            {
            }
        }
    }
}
