/*
 * A literal for the order's payment mode whose ID is fixed to TagID: the constructor sets it, and
 * the overriding setter discards any other value, including one from markup.
 */
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.SystemServices;
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 提交订单支付方式
    /// </summary>
    public class Private_SummitOrder_OrderPayMode : Literal
    {
        public const string TagID = "lit_Private_SummitOrder_OrderPayMode";
        #region 属性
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
        #endregion

        #region 事件
        public Private_SummitOrder_OrderPayMode()
        {
            base.ID = TagID;
        }
        #endregion
    }
}
