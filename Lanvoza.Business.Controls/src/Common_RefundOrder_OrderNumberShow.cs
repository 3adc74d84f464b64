/*
 * A Literal whose ID is pinned to TagID.
 */
using System.Web.UI.WebControls;
namespace Lanvoza.Business.Controls
{
    public class Common_RefundOrder_OrderNumberShow : Literal
    {
        public const string TagID = "lit_Common_RefundOrder_OrderNumberShow";

        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so markup or code cannot change the ID.
            set
            {
            }
        }

        public Common_RefundOrder_OrderNumberShow()
        {
            base.ID = TagID;
        }
    }
}
