/*
 * A TextBox whose ID is pinned to TagID.
 */
using System.Web.UI.WebControls;
namespace Lanvoza.Business.Controls
{
    public class Common_QueryOrder_Number : TextBox
    {
        public const string TagID = "txt_Common_QueryOrder_Number";
        public Common_QueryOrder_Number()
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
