/*
 * Text box whose ID is set to TagID in the constructor and cannot be changed afterwards.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// …Ë÷√¡È—‘ªÿ∏¥“≥ID
    /// </summary>
    public class Common_CommentReport_ReplyText : TextBox
    {
        public const string TagID = "txt_Common_CommentReport_ReplyText";

        public Common_CommentReport_ReplyText()
            : base()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Assignments, including from markup, are discarded.
            set
            {
            }
        }
    }
}
