/*
 * Renders a Label whose text is recomputed from StatusCode on every render, replacing any Text set
 * elsewhere. StatusCode is kept in ViewState and reads as None until it is set. GetStatusText maps
 * the four RefundStatus values to fixed captions. Any other value gives an empty string, so the
 * label renders empty.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SalesManagement.Components;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// An order's refund state in words.
    /// </summary>
    public class RefundStatusLabel : Label
    {
        public RefundStatus StatusCode
        {
            get
            {
                if (this.ViewState["StatusCode"] == null)
                {
                    return RefundStatus.None;
                }
                return (RefundStatus) this.ViewState["StatusCode"];
            }
            set
            {
                this.ViewState["StatusCode"] = value;
            }
        }

        public static string GetStatusText(RefundStatus status)
        {
            switch (status)
            {
                case RefundStatus.None:
                    return "不退款";

                case RefundStatus.Requested:
                    return "已申请退款";

                case RefundStatus.Refund:
                    return "已退款";

                case RefundStatus.Reject:
                    return "拒绝退款";
            }
            return string.Empty;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            this.Text = GetStatusText(this.StatusCode);
            base.Render(writer);
        }
    }
}
