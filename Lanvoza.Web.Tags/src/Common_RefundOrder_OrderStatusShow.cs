/*
 * Literal whose ID is held at TagID: the constructor assigns it through base.ID and the overridden
 * setter drops any ID given later.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_RefundOrder_OrderStatusShow : Literal
    {
        public Common_RefundOrder_OrderStatusShow()
        {
            base.ID = TagID;
        }

        public const string TagID = "lit_Common_RefundOrder_OrderStatusShow";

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
