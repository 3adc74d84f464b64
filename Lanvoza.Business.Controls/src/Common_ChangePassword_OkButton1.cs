/*
 * A Button fixed to the ID TagID whose caption, when empty at render time, comes from the
 * UpdatePassword resource IDS_Button_OK.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_OkButton1 : Button
    {
        public const string TagID = "btn_Common_ChangePassword_OkButton1";

        public Common_ChangePassword_OkButton1()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Checked during Render, so a Text given by markup or page code before then is kept.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Button_OK");
            }
            base.Render(writer);
        }

    }
}
