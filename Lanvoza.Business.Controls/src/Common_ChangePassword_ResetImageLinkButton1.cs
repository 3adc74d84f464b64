/*
 * ImageLinkButton counterpart of ResetButton1 with the same fixed ID, so the two cannot share a
 * naming container; its caption defaults to the UpdatePassword Clear label.
 */
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_ResetImageLinkButton1 : ImageLinkButton
    {
        public const string TagID = "btn_Common_ChangePassword_ResetButton1";

        public Common_ChangePassword_ResetImageLinkButton1()
        {
            base.ID = "btn_Common_ChangePassword_ResetButton1";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Only a null or empty Text is replaced before base rendering.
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
            // Assigned IDs are discarded.
            set
            {
            }
        }
    }
}
