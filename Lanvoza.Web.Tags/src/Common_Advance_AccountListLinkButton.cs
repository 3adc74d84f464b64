/*
 * LinkButton form of the account list button, sharing its fixed ID with the Button and
 * ImageLinkButton forms and filling an empty caption from the MyBalanceDetails resource just
 * before rendering.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AccountListLinkButton : LinkButton
    {
        public const string TagID = "btn_Common_Advance_AccountListButton";

        public Common_Advance_AccountListLinkButton()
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
            // Discards the value, so the ID set by the constructor is the one the control keeps.
            set
            {
            }
        }
    }
}
