/*
 * Image link button with its ID pinned to TagID and a Clear caption read from global resources
 * when the page gave none.
 */
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_ResetImageLinkButton2 : ImageLinkButton
    {
        public const string TagID = "btn_Common_ChangePassword_ResetButton2";

        public Common_ChangePassword_ResetImageLinkButton2()
        {
            // base.ID is written directly, since the ID override drops values.
            base.ID = "btn_Common_ChangePassword_ResetButton2";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // A caption set in markup wins over the resource.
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
            set
            {
            }
        }
    }
}
