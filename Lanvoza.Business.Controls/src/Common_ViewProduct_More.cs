/*
 * Hyperlink with a fixed ID: the constructor sets TagID and the overridden ID setter drops every
 * later assignment.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_More : HyperLink
    {
        public const string TagID = "hlink_Common_ViewProduct_More";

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

        public Common_ViewProduct_More()
        {
            base.ID = TagID;
        }
    }
}
