/*
 * Time label for the order date in the user-centre single-order query; its ID is fixed to TagID in
 * the constructor and the empty ID setter ignores any other value.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    ///用户中心单笔订单查询-订单日期
    /// </summary>
    public class Common_QueryOrder_OrderDate : Lanvoza.Web.Controls.FormatedTimeLabel
    {
        public const string TagID = "txt_Common_QueryOrder_OrderDate";

        public Common_QueryOrder_OrderDate()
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
