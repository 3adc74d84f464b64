/*
 * Literal whose ID is fixed to TagID because the overridden ID setter discards every assignment.
 */
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_CommentReport_Text : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Common_CommentReport_Text";

        public Common_CommentReport_Text()
        {
            base.ID = "lit_Common_CommentReport_Text";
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
