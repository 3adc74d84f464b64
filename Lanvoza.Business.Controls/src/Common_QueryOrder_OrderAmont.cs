/*
 * Money label for the amount in the user-centre single-order query; it always carries the fixed ID
 * TagID, because the ID setter below discards assigned values.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    ///用户中心单笔订单查询-金额
    /// </summary>
    public class Common_QueryOrder_OrderAmont : FormatedMoneyLabel
    {
        public const string TagID = "txt_Common_QueryOrder_OrderAmont";

        public Common_QueryOrder_OrderAmont()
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
