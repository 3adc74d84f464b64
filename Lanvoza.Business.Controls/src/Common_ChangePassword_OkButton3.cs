/*
 * A Button that keeps the ID TagID and falls back to the UpdatePassword resource IDS_Button_OK for
 * its caption.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_OkButton3 : Button
    {
        public const string TagID = "btn_Common_ChangePassword_OkButton3";

        public Common_ChangePassword_OkButton3()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            // Discards assigned values, including a markup ID attribute, so TagID stays in place.
            set { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Button_OK");
            }
            base.Render(writer);
        }

    }
}
