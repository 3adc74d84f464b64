/*
 * LinkButton for the final step. When Text is empty, Render uses the ForgotPassword resource
 * IDS_Button_Over as the caption. The ID override's setter discards every value written to it.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_FindPassword_OverLinkButton : LinkButton
    {
        public const string TagID = "btn_Common_FindPassword_OverButton";

        public Common_FindPassword_OverLinkButton()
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
