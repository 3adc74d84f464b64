/*
 * Third image link Clear button, with a fixed ID shared with ResetButton3 and ResetLinkButton3 and
 * a default caption from the UpdatePassword resources.
 */
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_ResetImageLinkButton3 : ImageLinkButton
    {
        public const string TagID = "btn_Common_ChangePassword_ResetButton3";

        public Common_ChangePassword_ResetImageLinkButton3()
        {
            base.ID = "btn_Common_ChangePassword_ResetButton3";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // The check runs at render time, after any caption changes made in the page's event
            // handlers.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Button_Clear");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Because the setter is empty, markup cannot change the ID.
            set
            {
            }
        }
    }
}
