/*
 * A pay button with a fixed ID that shows 支付 when no text has been set.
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
    /// 提交订单支付按钮
    /// </summary>
    public class Private_SummitOrder_OrderButton : Button
    {
        public const string TagID = "Btn_Private_SummitOrder_OrderButton";
        protected override void Render(HtmlTextWriter writer)
        {
            // The default is applied during render, after view state is saved, so it is not stored
            // and is applied again each time.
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
            // Assignments are ignored, so the TagID set in the constructor is kept.
            set
            {
            }
        }
        #endregion

        #region 事件

        public Private_SummitOrder_OrderButton()
        {
            base.ID = TagID;
        }
        #endregion
    }
}
