/*
 * Button for the final step. When Text is empty at render time, the caption comes from the
 * ForgotPassword resource IDS_Button_Over, and a caption set in markup is kept. The ID override's
 * setter ignores all assignments.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
   public class Common_FindPassword_OverButton : Button
    {
        public const string TagID = "btn_Common_FindPassword_OverButton";

        public Common_FindPassword_OverButton()
        {
            ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
                Text = HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_Button_Over") as string;

            base.Render(writer);

        }
    }
}
