/*
 * Renders an image link button with a fixed ID and, unless a caption was given, the OK label from
 * the UpdatePassword global resources.
 */
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_OkImageLinkButton1 : ImageLinkButton
    {
        public const string TagID = "btn_Common_ChangePassword_OkButton1";

        public Common_ChangePassword_OkImageLinkButton1()
        {
            base.ID = "btn_Common_ChangePassword_OkButton1";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Only an empty caption is replaced, so Text set in markup or code wins.
            if (string.IsNullOrEmpty(this.Text))
            {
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
            // Any assigned ID is dropped, and the constructor's value, equal to TagID, stays.
            set
            {
            }
        }
    }
}
