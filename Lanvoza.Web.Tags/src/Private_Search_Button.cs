/*
 * Search submit button with the fixed ID btn_Private_Search_Button. It turns validation off and
 * takes its caption from the global resource IDS_Button_Search when no caption is set.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_Search_Button : Button
    {
        public const string TagID = "btn_Private_Search_Button";

        public Private_Search_Button()
        {
            base.ID = TagID;
            CausesValidation = false; //禁止客户端验证
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                // The lookup happens at render time, so a Text set in markup or code takes
                // precedence.
                Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Search");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Assignments are dropped, so the ID always stays TagID.
            set
            {
                //not allow the id value Changed 
            }
        }
    }
}
