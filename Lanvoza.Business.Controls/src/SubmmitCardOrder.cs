/*
 * Shows the checkout confirmation step for a temporary order named by the orderId query string,
 * and lets the buyer add or remove gifts, apply a coupon, leave a remark and submit. OnInit picks
 * the skin, then AttachChildControls finds the skin's controls, wires their events and checks that
 * the order exists, is still temporary and belongs to the current user, redirecting to the
 * shopping cart otherwise. On first load it fills the product list, payment, promotions and total
 * from that order. Every event handler re-reads the order by the stored orderId rather than
 * keeping an order object between requests.
 */
namespace Lanvoza.Business.Controls
{
	using Lanvoza.Common;
	using Lanvoza.Web.Controls;
	using Lanvoza.SystemServices;
	using System;
	using System.Globalization;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Templated control whose child controls come from the skin file, so every field below is
	/// filled by FindControl lookups and cast to the type the skin is expected to supply.
	/// </summary>
	public class SubmmitCardOrder : TemplatedWebControl
	{
		private HtmlTable tblShipping;
		private HtmlTable tblAddress;
		private Literal litPaymentName;
		private IButton litEditpayment;
		private IButton btnProStep;
		private IButton btnCreateOrder;
		private Common_ShoppingCart_BuyProductList grdCartProduct;
		private Literal litCartMoney;
		private Literal litPaymentMoney;
		private Literal litPoint;
		private Literal litTotalMoney;
		private Literal litFeeFreeName;
		private Literal litFeeFreePrice;
		private Literal litDiscountName;
		private Literal litDiscountPirce;
		private Literal litPresentName;
		private Literal litGiftPrice;
		private Literal litGiftCostPirce;
		private Common_ShoppingCart_SelectGift grdGifts;
		private Common_ShoppingCart_PresentGiftList grdSaleGifts;
		private TextBox txtMessage;
		private Common_ShoppingCart_CouponList grdCoupon;
		private TextBox txtCoupon;
		private IButton btnCoupon;
		private Common_ShoppingCart_CouponPirce litCouponAmout;
		private Literal litCouponName;
		private HiContext hiContext = HiContext.Current;
		/// <summary>
		/// Read from the query string on every request and reused by all handlers to reload the
		/// order.
		/// </summary>
		private string orderId;

		protected override void OnInit(EventArgs e)
		{
			// With no SkinName set, the default shop skin is used; otherwise the configured name
			// is used as the skin file.
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "Shop/Skin-SubmmitCardOrder.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		/// <summary>
		/// Event handlers are wired before the order check so that postback events still fire.
		/// litEditpayment is the only control checked for null, so the skin may omit it, while the
		/// other buttons and grids must exist or wiring throws.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.orderId = this.Page.Request.QueryString["orderId"];
			this.tblShipping = (HtmlTable) this.FindControl("tblShipping");
			this.tblAddress = (HtmlTable) this.FindControl("tblAddress");
			this.litPaymentName = (Literal) this.FindControl("lit_Common_ShoppingCart_APayment");
			this.litEditpayment = ButtonManager.Create(this.FindControl("litEditpayment"));
			this.btnProStep = ButtonManager.Create(this.FindControl("btn_Common_ShoppingCart_BackButton"));
			this.btnCreateOrder = ButtonManager.Create(this.FindControl("btn_Common_ShoppingCart_CreateOrderButton"));
			this.grdCartProduct = (Common_ShoppingCart_BuyProductList) this.FindControl("list_Common_ShoppingCart_BuyProductList");
			this.litCartMoney = (Literal) this.FindControl("lit_Common_ShoppingCart_CartMoney");
			this.litPaymentMoney = (Literal) this.FindControl("lit_Common_ShoppingCart_PayPoundage");
			this.litPoint = (Literal) this.FindControl("lit_Common_ShoppingCart_Point");
			this.litTotalMoney = (Literal) this.FindControl("lit_Common_ShoppingCart_ALLSubtotal");
			this.litFeeFreeName = (Literal) this.FindControl("lit_Common_ShoppingCart_FeeFreeName");
			this.litFeeFreePrice = (Literal) this.FindControl("lit_Common_ShoppingCart_FeeFreePrice");
			this.litDiscountName = (Literal) this.FindControl("lit_Common_ShoppingCart_DiscountName");
			this.litDiscountPirce = (Literal) this.FindControl("lit_Common_ShoppingCart_DiscountPirce");
			this.litPresentName = (Literal) this.FindControl("lit_Common_ShoppingCart_PresentName");
			this.litGiftPrice = (Literal) this.FindControl("lit_Common_ShoppingCart_GiftPrice");
			this.litGiftCostPirce = (Literal) this.FindControl("lit_Common_ShoppingCart_GiftCostPirce");
			this.grdGifts = (Common_ShoppingCart_SelectGift) this.FindControl("list_Common_ShoppingCart_SelectGift");
			this.grdSaleGifts = (Common_ShoppingCart_PresentGiftList) this.FindControl("grd_Common_ShoppingCart_PresentGiftList");
			this.txtMessage = (TextBox) this.FindControl("txt_Common_ShoppingCart_GuestBook");
			this.grdCoupon = (Common_ShoppingCart_CouponList) this.FindControl("list_Common_ShoppingCart_CouponList");
			this.txtCoupon = (TextBox) this.FindControl("txt_Common_ShoppingCart_VoucherNumber");
			this.btnCoupon = ButtonManager.Create(this.FindControl("btn_Common_ShoppingCart_CouponButton"));
			this.litCouponAmout = (Common_ShoppingCart_CouponPirce) this.FindControl("lit_Common_ShoppingCart_CouponPirce");
			this.litCouponName = (Literal) this.FindControl("litCouponName");
			PageTitle.AddSiteNameTitle((string) HttpContext.GetGlobalResourceObject("SubmitOrder", "IDS_PageTitle"), HiContext.Current.Context);
			if (this.litEditpayment != null)
			{
				this.litEditpayment.Click += new EventHandler(this.litEditpayment_Click);
			}
			this.btnProStep.Click += new EventHandler(this.btnProStep_Click);
			this.btnCreateOrder.Click += new EventHandler(this.btnCreateOrder_Click);
			this.grdSaleGifts.SaleGiftRowCommand += new GridViewCommandEventHandler(this.grdSaleGifts_SaleGiftRowCommand);
			this.grdGifts.SelectGiftRowDeleting += new GridViewDeleteEventHandler(this.grdGifts_SelectGiftRowDeleting);
			this.btnCoupon.Click += new EventHandler(this.btnCoupon_Click);
			OrderInfo order = Order.GetOrderInfo(this.orderId);
			// Any of three cases sends the user back to the cart: no order for the id, an order
			// already past the temporary stage, or an order owned by another user.
			// Response.Redirect with only a URL ends the response, so no binding runs after it.
			if ((order == null) || !order.IsTemporary || (order.UserId != this.hiContext.User.UserId))
			{
				HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shoppingCart", new object[0]));
			}
			else if (!base.Page.IsPostBack)
			{
				this.BindProductData(order);
				this.ShowShippingPayment(order);
				this.BindPromote(order);
				this.litTotalMoney.Text = Formatter.FormatMoney(order.GetTotal());
			}
		}

		/// <summary>
		/// The gift id comes from the grid's DataKeys for the deleted row, so the grid must be
		/// bound with the gift id as its key.
		/// </summary>
		private void grdGifts_SelectGiftRowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			GridView view = (GridView) sender;
			int giftId = (int) view.DataKeys[e.RowIndex].Value;
			PlaceOrderProcessor.RemoveGift(this.orderId, giftId);
			this.BindOrderGifts();
		}

		/// <summary>
		/// Only the Select command acts; its CommandArgument must hold the gift id as an integer,
		/// or Convert.ToInt32 throws.
		/// </summary>
		private void grdSaleGifts_SaleGiftRowCommand(object sender, GridViewCommandEventArgs e)
		{
			if (e.CommandName == "Select")
			{
				int giftId = Convert.ToInt32(e.CommandArgument);
				GiftInfo giftDetails = ProductCatalog.GetGiftDetails(giftId);
				// The order gift is built from the catalog gift, with the catalog sale price
				// becoming the adjusted price charged on the order.
				OrderGiftInfo gift = new OrderGiftInfo();
				gift.GiftId = giftDetails.GiftId;
				gift.GiftName = giftDetails.Name;
				gift.CostPrice = giftDetails.CostPrice;
				gift.AdjustedPrice = giftDetails.SalePrice;
				gift.Weight = giftDetails.Weight;
				PlaceOrderProcessor.AddGift(this.orderId, gift);
				this.BindOrderGifts();
			}
		}

		/// <summary>
		/// Blank or whitespace-only coupon codes are ignored; otherwise the coupon is applied to a
		/// freshly loaded order and the promotion section is rebound from that same object.
		/// </summary>
		private void btnCoupon_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(this.txtCoupon.Text.Trim()))
			{
				OrderInfo orderInfo = Order.GetOrderInfo(this.orderId);
				PlaceOrderProcessor.UseCoupon(orderInfo, this.txtCoupon.Text.Trim());
				this.BindPromote(orderInfo);
			}
		}

		/// <summary>
		/// Submission goes ahead only when the stock check returns an empty collection; if any item
		/// is reported, or the order is missing, the handler does nothing. The remark is trimmed
		/// and HTML-encoded before being stored.
		/// </summary>
		private void btnCreateOrder_Click(object sender, EventArgs e)
		{
			OrderInfo order = Order.GetOrderInfo(this.orderId);
			if ((order != null) && (PlaceOrderProcessor.CheckOrderStock(order).Count == 0))
			{
				order.Remark = Globals.HtmlEncode(this.txtMessage.Text.Trim());
				// The cart is cleared only after a successful submit, then the user is sent to the
				// finish page for this order id.
				if (PlaceOrderProcessor.SubmitOrder(order))
				{
					ShoppingCartProcessor.ClearShoppingCart();
					HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("FinishOrder", new object[] { this.orderId }));
				}
			}
		}

		/// <summary>
		/// The back button and the edit-payment link both lead to the same card order payment page
		/// for this order.
		/// </summary>
		private void btnProStep_Click(object sender, EventArgs e)
		{
			HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("cardOrderPayment", new object[] { this.orderId }));
		}

		private void litEditpayment_Click(object sender, EventArgs e)
		{
			HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("cardOrderPayment", new object[] { this.orderId }));
		}

		private void BindProductData(OrderInfo order)
		{
			this.grdCartProduct.DataSource = order.LineItems;
			this.grdCartProduct.DataBind();
			this.litCartMoney.Text = Formatter.FormatMoney(order.GetAmount());
			this.litPoint.Text = order.TotalPoints.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Nothing is shown when the payment gateway on the order has no matching payment mode. The
		/// charge is computed from the order total.
		/// </summary>
		private void ShowShippingPayment(OrderInfo order)
		{
			PaymentModeInfo paymentMode = Order.GetPaymentMode(order.PaymentGateway);
			if (paymentMode != null)
			{
				this.litPaymentName.Text = paymentMode.Name;
				this.litPaymentMoney.Text = Formatter.FormatMoney(paymentMode.CalcPayCharge(order.GetTotal()));
			}
		}

		/// <summary>
		/// Each section is filled only when the order carries that promotion. For the fee-free
		/// line, an order with freight 10, pay charge 2 and option price 5, flagged EightFree and
		/// ProcedureFeeFree but not OrderOptionFree, shows 12.
		/// </summary>
		private void BindPromote(OrderInfo order)
		{
			PresentInfo presentGifts = PromoteProcessor.GetPresentGifts(order.GetAmount());
			if (presentGifts != null)
			{
				this.grdSaleGifts.DataSource = presentGifts.Gifts;
				this.grdSaleGifts.DataBind();
			}
			if (!string.IsNullOrEmpty(order.ActivityName))
			{
				this.litFeeFreeName.Text = order.ActivityName;
				decimal waivedFees = 0M;
				if (order.EightFree)
				{
					waivedFees += order.AdjustedFreight;
				}
				if (order.ProcedureFeeFree)
				{
					waivedFees += order.AdjustedPayCharge;
				}
				if (order.OrderOptionFree)
				{
					waivedFees += order.OptionPrice;
				}
				this.litFeeFreePrice.Text = Formatter.FormatMoney(waivedFees);
			}
			if (!string.IsNullOrEmpty(order.DiscountName))
			{
				this.litDiscountName.Text = order.DiscountName;
				// A money discount shows its value directly. Otherwise the shown figure is amount
				// minus DiscountValue/10 of the amount: with amount 200 and DiscountValue 8, 200 -
				// 0.8 * 200 = 40, displayed as -40.
				if (order.DiscountValueType == DiscountValueType.Money)
				{
					this.litDiscountPirce.Text = "-" + Formatter.FormatMoney(order.DiscountValue);
				}
				else
				{
					this.litDiscountPirce.Text = "-" + Formatter.FormatMoneyForAdmin(order.GetAmount() - ((order.DiscountValue / 10M) * order.GetAmount()));
				}
			}
			if (!string.IsNullOrEmpty(order.CouponName))
			{
				this.litCouponName.Text = order.CouponName;
				this.litCouponAmout.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.CouponValue));
			}
		}

		/// <summary>
		/// Reloads the order so the grid reflects the gift just added or removed, then shows the
		/// sum of the gifts' adjusted prices; an order with no gifts shows zero.
		/// </summary>
		private void BindOrderGifts()
		{
			OrderInfo orderInfo = Order.GetOrderInfo(this.orderId);
			this.grdGifts.DataSource = orderInfo.Gifts;
			this.grdGifts.DataBind();
			decimal giftTotal = 0M;
			foreach (OrderGiftInfo gift in orderInfo.Gifts)
			{
				giftTotal += gift.AdjustedPrice;
			}
			this.litGiftPrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(giftTotal));
		}
	}
}
