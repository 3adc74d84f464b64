/*
 * A TextBox whose ID is pinned to TagID.
 */
using System.Web.UI.WebControls;
namespace Lanvoza.Business.Controls
{
    public class Common_RefundOrder_TradePassword : TextBox
    {
        public const string TagID = "txt_Common_RefundOrder_TradePassword";

        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so markup or code cannot change the ID.
            set
            {
            }
        }

        public Common_RefundOrder_TradePassword()
        {
            base.ID = TagID;
        }
    }
}
