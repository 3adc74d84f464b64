/*
 * Starts payment for the unpaid order named in the orderId query string. It loads the order, its
 * payment mode, and the gateway provider configured under the lowercased gateway name. The helpers
 * below build the payee, trade and URL data, and a PaymentRequest of the provider's request type
 * sends them. A missing order, mode or provider ends the request silently. An order that is not in
 * the NoPayment state gets a resource error message instead.
 */
namespace Lanvoza.Web.Site
{
	using Lanvoza.API.Payment;
	using Lanvoza.SalesManagement.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices.Configuration;
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;

	public class SendPayment : Page
	{
		protected HtmlForm form1;

		protected void Page_Load(object sender, EventArgs e)
		{
			if (base.Request.QueryString["orderId"] != null)
			{
				string orderId = base.Request.QueryString["orderId"].ToString();
				OrderInfo orderInfo = Orders.GetOrderInfo(orderId);
				if (orderInfo != null)
				{
					if (orderInfo.PaymentStatus == PaymentStatus.NoPayment)
					{
						PaymentModeInfo payMode = Sales.GetPaymentMode(orderInfo.PaymentTypeId);
						if (payMode != null)
						{
							PayConfiguration configs = PayConfiguration.GetConfig();
							GatewayProvider provider = configs.Providers[payMode.Gateway.ToLower()] as GatewayProvider;
							if (provider != null)
							{
								TradeInfo trade = GetTrade(orderInfo);
								// The alipayshortcut provider needs the token from the buyer's
								// cookie. Without it, the page writes an explanatory message and
								// sends no request.
								if((provider.Name.ToLower() ==  "alipayshortcut") && string.IsNullOrEmpty(trade.Token))
								{
	                               Response.Write("您使用的是支付宝快捷登录！登录时间已经超过30分钟，请退出再进行一次支付宝快捷登录才能支付");
	                               return;
								}
								Lanvoza.API.Payment.PaymentRequest request = Lanvoza.API.Payment.PaymentRequest.Instance(provider.RequestType, GetPayee(payMode), GetGateway(payMode.Gateway.ToLower()), trade);
								request.SendRequest();
							}
						}
					}
					else
					{
						base.Response.Write((string)GetGlobalResourceObject("Resources", "IDS_ErrorMessage_SentPayment"));
					}
				}
			}
		}

		private GatewayInfo GetGateway(string gatewayName)
		{
			GatewayInfo gatewayInfo = new GatewayInfo();
			// Both URLs come from site URL templates with the gateway name filled in, and are made
			// absolute so the gateway can reach them.
			gatewayInfo.ReturnUrl = Globals.FullPath(Globals.GetSiteUrls().UrlData.FormatUrl("Return_url", new object[] { gatewayName }));
			gatewayInfo.NotifyUrl = Globals.FullPath(Globals.GetSiteUrls().UrlData.FormatUrl("Notify_url", new object[] { gatewayName }));
			return gatewayInfo;
		}

		private PayeeInfo GetPayee(PaymentModeInfo paymode)
		{
			if (paymode == null)
			{
				return null;
			}
			// SecretKey becomes PrimaryKey and MerchantCode becomes SellerAccount. The other
			// fields keep their names.
			return new PayeeInfo
			{
				EmailAddress = paymode.EmailAddress,
				Partner = paymode.Partner,
				Password = paymode.Password,
				PrimaryKey = paymode.SecretKey,
				SecondKey = paymode.SecondKey,
				SellerAccount = paymode.MerchantCode
			};
		}

		private TradeInfo GetTrade(OrderInfo order)
		{
			TradeInfo trade = new TradeInfo
			{
				Body = order.OrderId,
				BuyerEmailAddress = order.EmailAddress,
				Date = order.OrderDate,
				OrderId = order.OrderId,
				Showurl = Globals.FullPath(Globals.GetSiteUrls().Home),
				Subject = order.OrderId,
				TotalMoney = order.GetTotal()
			};
            // The cookie name carries the current user's id: user 15, for example, reads Token_15.
            // An absent or empty cookie leaves Token unset.
            HttpCookie cookie = Lanvoza.SystemServices.HiContext.Current.Context.Request.Cookies["Token_" + Lanvoza.SystemServices.HiContext.Current.User.UserId.ToString()];
            if (cookie != null && !string.IsNullOrEmpty(cookie.Value))
            {
                trade.Token = cookie.Value;
            }
			return trade;
		}

	}
}
