/*
 * Renders a Label whose text is recomputed from StatusCode at render time, so any Text set
 * elsewhere is replaced. StatusCode is kept in ViewState across postbacks and reads as NotYet
 * until it is set. GetStatusText is static, so other code can show the same captions.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SalesManagement.Components;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// An order's payment state in words.
    /// </summary>
    public class PaymentStatusLabel : Label
    {
        public PaymentStatus StatusCode
        {
            get
            {
                if (this.ViewState["StatusCode"] == null)
                {
                    return PaymentStatus.NotYet;
                }
                return (PaymentStatus) this.ViewState["StatusCode"];
            }
            set
            {
                this.ViewState["StatusCode"] = value;
            }
        }

        public static string GetStatusText(PaymentStatus status)
        {
            switch (status)
            {
                case PaymentStatus.NotYet:
                    return "未付款";

                case PaymentStatus.Prepaid:
                    return "已付款";
            }
            // Any status other than NotYet and Prepaid gives an empty string, so the label renders
            // with no text.
            return string.Empty;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            this.Text = GetStatusText(this.StatusCode);
            base.Render(writer);
        }
    }
}
