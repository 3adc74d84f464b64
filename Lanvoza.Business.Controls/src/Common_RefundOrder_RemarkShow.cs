/*
 * A Literal whose ID is pinned to TagID.
 */
using System.Web.UI.WebControls;
namespace Lanvoza.Business.Controls
{
    public class Common_RefundOrder_RemarkShow : Literal
    {
        public const string TagID = "lit_Common_RefundOrder_RemarkShow";

        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so the ID cannot be changed.
            set
            {
            }
        }

        public Common_RefundOrder_RemarkShow()
        {
            base.ID = TagID;
        }
    }
}
