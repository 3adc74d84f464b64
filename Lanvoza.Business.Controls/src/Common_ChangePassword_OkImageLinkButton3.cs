/*
 * Third image link variant of the OK button, with a fixed ID and the UpdatePassword OK label as
 * its default caption.
 */
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_OkImageLinkButton3 : ImageLinkButton
    {
        public const string TagID = "btn_Common_ChangePassword_OkButton3";

        public Common_ChangePassword_OkImageLinkButton3()
        {
            // The constructor writes base.ID directly because the overridden setter discards
            // values.
            base.ID = "btn_Common_ChangePassword_OkButton3";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                // The lookup runs only while Text is still empty when the control renders.
                this.Text = (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Button_OK");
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
