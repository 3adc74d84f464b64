/*
 * Literal for the order number in the user-centre single-order query; it keeps the fixed ID TagID,
 * since assignments to ID, including from markup, are discarded.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    ///用户中心单笔订单查询-订单号
    /// </summary>
    public class Common_QueryOrder_OrderId : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "txt_Common_QueryOrder_OrderId";

        public Common_QueryOrder_OrderId()
        {
            base.ID = TagID;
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
