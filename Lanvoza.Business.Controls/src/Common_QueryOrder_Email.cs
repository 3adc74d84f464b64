/*
 * A TextBox whose ID is pinned to TagID.
 */
using System.Web.UI.WebControls;
namespace Lanvoza.Business.Controls
{
    public class Common_QueryOrder_Email : TextBox
    {
        public const string TagID = "txt_Common_QueryOrder_Email";
        public Common_QueryOrder_Email()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so the ID cannot be changed.
            set
            {
            }
        }
    }
}
