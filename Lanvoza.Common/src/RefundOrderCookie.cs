/*
 * Keeps a refund-order draft in the "RefundOrder" cookie between requests as a serialized,
 * URL-encoded string. Loading always returns an object, and an absent, empty or unconvertible
 * cookie yields a new empty one. Updates load the stored draft, overwrite its fields and write it
 * back to the response.
 */
using System.Web;
namespace Lanvoza.Common
{
	public sealed class RefundOrderCookie
	{
		private RefundOrderCookie()
		{
		}
		public static RefundOrderInfo LoadFromCookie()
		{
			RefundOrderInfo refundOrderInfo = null;
			HttpCookie httpCookie = Lanvoza.SystemServices.HiContext.Current.Context.Request.Cookies["RefundOrder"];
			if (httpCookie != null && !string.IsNullOrEmpty(httpCookie.Value))
			{
				refundOrderInfo = (Lanvoza.SystemServices.Serializer.ConvertToObject(Lanvoza.SystemServices.HiContext.Current.Context.Server.UrlDecode(httpCookie.Value), typeof(RefundOrderInfo)) as RefundOrderInfo);
			}
			// A cookie value that does not convert to a RefundOrderInfo comes back null from the
			// `as` cast and is replaced here too.
			if (refundOrderInfo == null)
			{
				refundOrderInfo = new RefundOrderInfo();
			}
			return refundOrderInfo;
		}
		public static void SetRefundOrders(RefundOrderInfo refundOrders)
		{
			RefundOrderInfo refundOrderInfo = RefundOrderCookie.LoadFromCookie();
			refundOrderInfo.IsOrderRefund = refundOrders.IsOrderRefund;
			// An empty item list keeps the previously stored items, so a call that only changes
			// the remark or balance does not clear them.
			if (refundOrders.RefundOrderItems.Count != 0)
			{
				refundOrderInfo.RefundOrderItems = refundOrders.RefundOrderItems;
			}
			refundOrderInfo.Remark = refundOrders.Remark;
			refundOrderInfo.OrderId = refundOrders.OrderId;
			refundOrderInfo.TotalBalance = refundOrders.TotalBalance;
			RefundOrderCookie.Save(refundOrderInfo);
		}
		private static void Save(RefundOrderInfo refundOrder)
		{
			HttpCookie httpCookie = Lanvoza.SystemServices.HiContext.Current.Context.Request.Cookies["RefundOrder"];
			if (httpCookie == null)
			{
				httpCookie = new HttpCookie("RefundOrder");
			}
			httpCookie.Value = HttpContext.Current.Server.UrlEncode(Lanvoza.SystemServices.Serializer.ConvertToString(refundOrder));
			HttpContext.Current.Response.Cookies.Add(httpCookie);
		}
	}
}
