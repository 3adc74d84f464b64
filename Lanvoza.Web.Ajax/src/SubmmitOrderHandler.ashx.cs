/*
 * Serves checkout-page calls chosen by the "Action" request value: reading a saved shipping
 * address, applying a coupon to an order total, and formatting an amount together with the points
 * it earns. Each handler builds its reply as a hand-written JSON string or quoted text. Exceptions
 * are caught in ProcessRequest without writing anything, and a missing or unknown action also
 * gives an empty body.
 */
using Lanvoza.Customers.Components;
using Lanvoza.Promotions.Components;
using Lanvoza.Shopping.Components;
using Lanvoza.SystemServices;
using System;
using System.Text;
using System.Web;

namespace Lanvoza.Web.Ajax
{
	public class SubmmitOrderHandler : IHttpHandler
	{
		public bool IsReusable
		{
			get
			{
				return false;
			}
		}

		public void ProcessRequest(HttpContext context)
		{
			try
			{
				string action = context.Request["Action"];
				if (action != null)
				{
					switch (action)
					{
						case "UseCoupon":
							this.UseCoupon(context);
							break;
						case "ConfirmOrder":
							this.ConfirmOrder(context);
							break;
						case "FormatMoney":
							this.FormatMoney(context);
							break;
						case "UserShippingAddressesGet":
							this.UserShippingAddressesGet(context);
							break;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void UserShippingAddressesGet(HttpContext context)
		{
			// The stored text fields are HTML-decoded before being put into quoted JSON; an
			// address that is not found gives Status 0.
			ShippingAddressInfo userShippingAddress = Accounts.GetUserShippingAddress(Globals.SafeInt(context.Request["ShippingId"], 0));
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("{");
			if (userShippingAddress != null)
			{
				stringBuilder.Append("\"Status\":\"OK\",");
				stringBuilder.AppendFormat("\"ShipTo\":\"{0}\",", Globals.HtmlDecode(userShippingAddress.ShipTo));
				stringBuilder.AppendFormat("\"Address\":\"{0}\",", Globals.HtmlDecode( userShippingAddress.Address));
				stringBuilder.AppendFormat("\"Zipcode\":\"{0}\",", Globals.HtmlDecode(userShippingAddress.Zipcode));
				stringBuilder.AppendFormat("\"EmailAddress\":\"{0}\",", Globals.HtmlDecode(userShippingAddress.EmailAddress));
				stringBuilder.AppendFormat("\"CellPhone\":\"{0}\",", Globals.HtmlDecode(userShippingAddress.CellPhone));
				stringBuilder.AppendFormat("\"TelPhone\":\"{0}\",", Globals.HtmlDecode(userShippingAddress.TelPhone));
				stringBuilder.AppendFormat("\"RegionId\":\"{0}\"", userShippingAddress.RegionId);
			}
			else
			{
				stringBuilder.Append("\"Status\":\"0\"");
			}
			stringBuilder.Append("}");
			context.Response.ContentType = "text/plain";
			context.Response.Write(stringBuilder);
		}

		private void UseCoupon(HttpContext context)
		{
			// A missing OrderTotal makes ToString throw, which ProcessRequest catches, so the
			// client gets an empty body.
			decimal amount = Globals.SafeDecimal(context.Request["OrderTotal"].ToString(), 0m);
			string couponCode = context.Request["CouponCode"];
			CouponInfo couponInfo = ShoppingProcessor.UseCoupon(amount, couponCode);
			StringBuilder stringBuilder = new StringBuilder();
			// A null coupon leaves the builder empty, so the reply has no Status at all; on
			// success DiscountValue is sent formatted and DiscountValue_v holds the raw number.
			if (couponInfo != null)
			{
				stringBuilder.Append("{");
				stringBuilder.Append("\"Status\":\"OK\",");
				stringBuilder.AppendFormat("\"CouponName\":\"{0}\",", couponInfo.Name);
				stringBuilder.AppendFormat("\"DiscountValue\":\"{0}\", \"DiscountValue_v\":\"{1}\"", Lanvoza.SalesManagement.Components.Sales.FormatMoney(couponInfo.DiscountValue),couponInfo.DiscountValue);
				stringBuilder.Append("}");
			}
			context.Response.ContentType = "application/json";
			context.Response.Write(stringBuilder);
		}

		private void FormatMoney(HttpContext context)
		{
			context.Response.ContentType = "plain/text";
			decimal value;
			if (decimal.TryParse(context.Request["value"], out value))
			{
				decimal points = 0m;
				// Points are the scaled amount divided by ProdectPointSet, rounded to a whole
				// number and capped at int.MaxValue; a setting of 0 gives 0 points and avoids
				// dividing by zero. With a scaled amount of 125.50 and a setting of 10, 12.55
				// rounds to 13.
				if (HiContext.Current.SiteSettings.ProdectPointSet != 0m && Lanvoza.SalesManagement.Components.Sales.ScaleMoney(value) / HiContext.Current.SiteSettings.ProdectPointSet > int.MaxValue)
				{
					points = int.MaxValue;
				}
				else if (HiContext.Current.SiteSettings.ProdectPointSet != 0m)
				{
					// decimal.Round with 0 digits uses banker's rounding, so 12.5 gives 12 and
					// 13.5 gives 14.
					points = decimal.Round(Lanvoza.SalesManagement.Components.Sales.ScaleMoney(value) / HiContext.Current.SiteSettings.ProdectPointSet, 0);
				}
				else
				{
					points = 0m;
				}
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("{");
				stringBuilder.AppendFormat("\"Money\":\"{0}\",", Lanvoza.SalesManagement.Components.Sales.FormatMoney(Lanvoza.SalesManagement.Components.Sales.ScaleMoney(value)));
				// Money_v is the parsed value before ScaleMoney, while Money shows the scaled and
				// formatted amount.
				stringBuilder.AppendFormat("\"Money_v\":\"{0}\",", value);
				stringBuilder.AppendFormat("\"Point\":\"{0}\"", points.ToString());
				stringBuilder.Append("}");
				context.Response.Write(stringBuilder);
			}
			else
			{
				context.Response.Write("\"错误的货币格式!\"");
			}
		}

		private void ConfirmOrder(HttpContext context)
		{
		}
	}
}
