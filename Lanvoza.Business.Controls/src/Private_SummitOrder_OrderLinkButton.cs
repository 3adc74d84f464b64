/*
 * A link button with a fixed ID that shows 支付 when no text has been set; the ID setter discards
 * assignments.
 */
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 提交订单支付Link按钮
    /// </summary>
    public class Private_SummitOrder_OrderLinkButton : LinkButton
    {

        protected override void Render(HtmlTextWriter writer)
        {
            // The default is set during render, after view state is saved, so it is applied again
            // on each request.
            if (string.IsNullOrEmpty(Text))
            {
                this.Text = "支付";
            }
            base.Render(writer);
        }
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

        public Private_SummitOrder_OrderLinkButton()
        {
            // Same string as Private_SummitOrder_OrderButton.TagID, written out rather than
            // referenced.
            base.ID = "Btn_Private_SummitOrder_OrderButton";
        }
        #endregion
    }
}
