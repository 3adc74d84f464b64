/*
 * Image link button whose ID is fixed to TagID and whose caption defaults to the UpdatePassword OK
 * label at render time.
 */
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_OkImageLinkButton2 : ImageLinkButton
    {
        public const string TagID = "btn_Common_ChangePassword_OkButton2";

        public Common_ChangePassword_OkImageLinkButton2()
        {
            base.ID = "btn_Common_ChangePassword_OkButton2";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // A null or empty Text triggers the resource lookup; any other caption is rendered
            // unchanged.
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
            // The empty setter ignores IDs given in markup, so the control can be found with
            // FindControl(TagID).
            set
            {
            }
        }
    }
}
