/*
 * Link variant of the search button. It shares Private_Search_Button's fixed ID, skips validation,
 * and defaults its caption to the IDS_Button_Search global resource.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_Search_LinkButton : LinkButton
    {
        public Private_Search_LinkButton()
        {
            base.ID = Private_Search_Button.TagID;
            CausesValidation = false; //禁止客户端验证            
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                // Only an empty caption is replaced, and only at render time.
                Text = (string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Search");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // The setter ignores values, so the ID stays TagID.
            set
            {
                //not allow the id value Changed 
            }
        }
    }
}
