/*
 * LinkButton with an ID that cannot be reassigned and a Clear caption loaded on demand from the
 * UpdatePassword global resources.
 */
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_ResetLinkButton3 : System.Web.UI.WebControls.LinkButton
    {
        public const string TagID = "btn_Common_ChangePassword_ResetButton3";

        public Common_ChangePassword_ResetLinkButton3()
        {
            // The ID is written through base.ID because the public ID setter is a no-op.
            base.ID = "btn_Common_ChangePassword_ResetButton3";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Text that is already set keeps priority over the resource value.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Button_Clear");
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
