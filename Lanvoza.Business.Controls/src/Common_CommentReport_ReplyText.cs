/*
 * TextBox with its ID pinned to TagID; the constructor writes base.ID, and the ID override ignores
 * any value assigned afterwards.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_CommentReport_ReplyText : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_CommentReport_ReplyText";

        public Common_CommentReport_ReplyText()
        {
            base.ID = "txt_Common_CommentReport_ReplyText";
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
