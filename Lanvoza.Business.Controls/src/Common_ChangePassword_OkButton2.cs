/*
 * A Button with the fixed ID TagID, captioned from the UpdatePassword resource IDS_Button_OK when
 * no Text has been set.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_OkButton2 : Button
    {
        public const string TagID = "btn_Common_ChangePassword_OkButton2";

        public Common_ChangePassword_OkButton2()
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
            // Only an empty caption is replaced, and the lookup happens at each render where Text
            // is still empty.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Button_OK");
            }
            base.Render(writer);
        }

    }
}
