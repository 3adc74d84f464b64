/*
 * Image link variant of the single-order pay button; its TagID equals the other pay buttons', so
 * two of them in one naming container would clash on ID.
 */
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    ///用户中心单笔订单查询-支付按钮
    /// </summary>
    public class Common_QueryOrder_PayImageLinkButton : Lanvoza.Web.Controls.ImageLinkButton
    {
        public const string TagID = "btn_Common_QueryOrder_PayButton";

        public Common_QueryOrder_PayImageLinkButton()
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

        protected override void Render(HtmlTextWriter writer)
        {
            // When Text is empty, the OrderStatusDetails/IDS_Label_Payment resource supplies it
            // just before rendering.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = HttpContext.GetGlobalResourceObject("OrderStatusDetails", "IDS_Label_Payment") as string;
            }
            base.Render(writer);
        }
    }
}
