/*
 * Literal with a constant ID, set in the constructor through base.ID and unaffected by later ID
 * assignments.
 */
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_CommentReport_Title : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Common_CommentReport_Title";

        public Common_CommentReport_Title()
        {
            base.ID = "lit_Common_CommentReport_Title";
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
