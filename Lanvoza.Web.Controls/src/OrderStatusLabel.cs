/*
 * Turns a status code into Chinese words at render time by normalizing it and looking it up in a
 * static table shared by every instance; GetStatusText can also be called on its own without a
 * label.
 */
namespace Lanvoza.Web.Controls
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// An order's status code (the older parts' order states, under either of their spellings:
    /// "WAIT_BUYER_PAY" or "WaitBuyerPay")
    /// in words; an unknown code is written as it is.
    /// </summary>
    public class OrderStatusLabel : Label
    {
        /// <summary>
        /// Keys are lower case with no underscores, the form GetStatusText reduces every code to,
        /// so WAIT_BUYER_PAY and WaitBuyerPay both become waitbuyerpay and meet the same entry.
        /// </summary>
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        static OrderStatusLabel()
        {
            texts.Add("waitsellerconfirmtrade", "等待卖家确认");
            texts.Add("waitbuyerpay", "等待买家付款");
            texts.Add("waitsellersendgoods", "等待卖家发货");
            texts.Add("buyerrefund", "买家申请退款");
            texts.Add("refundclosed", "退款关闭");
            texts.Add("refundsuccess", "退款成功");
            texts.Add("preparegoods", "卖家配货中");
            texts.Add("waitbuyerconfirmgoods", "卖家已发货");
            texts.Add("tradeclosed", "交易关闭");
            texts.Add("tradefinished", "交易完成");
            // These further codes reuse wording from entries above, so, for example, closed and
            // tradeclosed both read 交易关闭.
            texts.Add("approvedpendingconfirmation", "等待卖家确认");
            texts.Add("buyeralreadypaid", "买家已付款");
            texts.Add("applyforrefund", "买家申请退款");
            texts.Add("refunded", "已退款");
            texts.Add("shipped", "卖家已发货");
            texts.Add("closed", "交易关闭");
            texts.Add("finished", "交易完成");
        }

        public string StatusCode
        {
            get
            {
                return (string) this.ViewState["StatusCode"];
            }
            set
            {
                this.ViewState["StatusCode"] = value;
            }
        }

        /// <summary>
        /// The words for a status code; case and underscores are ignored.
        /// </summary>
        public static string GetStatusText(string statusCode)
        {
            if (string.IsNullOrEmpty(statusCode))
            {
                return string.Empty;
            }
            string text;
            // Lower-casing uses the invariant culture so the lookup does not change with the
            // server's culture.
            if (texts.TryGetValue(statusCode.Replace("_", "").ToLower(CultureInfo.InvariantCulture), out text))
            {
                return text;
            }
            return statusCode;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // With no StatusCode, whatever Text was set directly is rendered unchanged.
            if (!string.IsNullOrEmpty(this.StatusCode))
            {
                this.Text = GetStatusText(this.StatusCode);
            }
            base.Render(writer);
        }
    }
}
