/*
 * An image link button whose ID is fixed: the constructor sets it, and the ID setter discards any
 * other value.
 */
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 提交订单支付图片按钮
    /// </summary>
    public class Private_SummitOrder_OrderImageLinkButton : ImageLinkButton
    {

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

        public Private_SummitOrder_OrderImageLinkButton()
        {
            // Same string as Private_SummitOrder_OrderButton.TagID, written out here rather than
            // referenced.
            base.ID = "Btn_Private_SummitOrder_OrderButton";
        }
        #endregion
    }
}
