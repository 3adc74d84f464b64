/*
 * LinkButton for the find step that shares its TagID with Common_FindPassword_FindButton. When
 * Text is empty at render time, it takes its caption from the ForgotPassword resource
 * IDS_Button_Find.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class btn_Common_FindPassword_FindButton : LinkButton
    {
        public const string TagID = "btn_Common_FindPassword_FindButton";

        public btn_Common_FindPassword_FindButton()
        {
            base.ID = TagID;
        }


        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
                Text = HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_Button_Find") as string;

            base.Render(writer);

        }
    }
}
