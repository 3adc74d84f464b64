/*
 * ImageLinkButton counterpart of the account list button: it has the same fixed ID as the Button
 * and LinkButton variants, and the same render-time caption fallback to the MyBalanceDetails
 * resource when Text is empty.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Web.Controls;
    using System.Web;
    using System.Web.UI;

    public class Common_Advance_AccountListImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_Advance_AccountListButton";

        public Common_Advance_AccountListImageLinkButton()
        {
            base.ID = "btn_Common_Advance_AccountListButton";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Text set in markup is kept; only a null or empty caption is replaced.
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
            set
            {
            }
        }
    }
}
