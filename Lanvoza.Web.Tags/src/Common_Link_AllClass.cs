/*
 * Control with a fixed ID that renders only an empty anchor with a constant name value and href
 * "#".
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Link_AllClass : WebControl
    {
        public const string TagID = "link_Common_Link_AllClass";

        public Common_Link_AllClass()
        {
            base.ID = TagID;
        }
        public override string ID
        {
            get
            {
                return base.ID;
            }
            // The setter ignores every assignment, so the ID always stays TagID, even when markup
            // tries to set one.
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            
            writer.Write("<a name=\"two-tabs|he|all-categories\" href=\"#\">");
            writer.Write("</a>");
        }
    }
}
