/*
 * The link form of the search button. It shares Private_Search_Button's fixed ID, skips
 * validation, ignores ID assignments, and uses the localized search caption when Text is empty at
 * render time.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Private_Search_LinkButton : LinkButton
    {
        public Private_Search_LinkButton()
        {
            base.ID = Private_Search_Button.TagID;
            base.CausesValidation = false;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Search") as string;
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
