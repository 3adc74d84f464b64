/*
 * Keeps a RefundOrderInfo in the "RefundOrder" cookie as a URL-encoded serialized string.
 * LoadFromCookie decodes and deserializes it, and falls back to a new empty instance.
 * SetRefundOrders loads the current value, overwrites four fields and writes the whole object back
 * through Save.
 */
using System.Web;

namespace Lanvoza.Web.Tags
{
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.SystemServices;

    public sealed class RefundOrderCookie
    {
        /// <summary>
        /// The private constructor blocks instances; all members are static.
        /// </summary>
        private RefundOrderCookie()
        {
        }

        public static RefundOrderInfo LoadFromCookie()
        {
            RefundOrderInfo info = null;
            HttpCookie cookie = HiContext.Current.Context.Request.Cookies["RefundOrder"];
            if ((cookie != null) && !string.IsNullOrEmpty(cookie.Value))
            {
                // Decoding mirrors the UrlEncode in Save. The as-cast yields null when the
                // deserialized object is not a RefundOrderInfo.
                info = Serializer.ConvertToObject(HiContext.Current.Context.Server.UrlDecode(cookie.Value), typeof(RefundOrderInfo)) as RefundOrderInfo;
            }
            // A missing, empty or unreadable cookie still returns a usable object, so callers
            // never get null.
            if (info == null)
            {
                info = new RefundOrderInfo();
            }
            return info;
        }

        public static void SetRefundOrders(RefundOrderInfo refundOrders)
        {
            // Only IsOrderRefund, Remark, OrderId and TotalBalance are replaced. Any other fields
            // already in the cookie survive the merge.
            RefundOrderInfo info = LoadFromCookie();
            info.IsOrderRefund = refundOrders.IsOrderRefund;
            info.Remark = refundOrders.Remark;
            info.OrderId = refundOrders.OrderId;
            info.TotalBalance = refundOrders.TotalBalance;
            Save(info);
        }

        private static void Save(RefundOrderInfo refundOrder)
        {
            // The incoming request cookie is reused when present. It is then added to the response
            // so the browser receives the new value.
            HttpCookie cookie = HiContext.Current.Context.Request.Cookies["RefundOrder"];
            if (cookie == null)
            {
                cookie = new HttpCookie("RefundOrder");
            }
            cookie.Value = HttpContext.Current.Server.UrlEncode(Serializer.ConvertToString(refundOrder));
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
    }
}
