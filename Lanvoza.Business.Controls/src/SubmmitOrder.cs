/*
 * Renders the final checkout step for one order, named by the orderId query value, and lets the
 * shopper change gifts and a coupon before submitting. AttachChildControls looks up the skin's
 * controls and wires their events. On the first request only, it calls LoadOrderData, which checks
 * that the order belongs to the current user's cart and then fills every display area from that
 * one OrderInfo. The gift, coupon and submit handlers re-read the order, repeat the ownership
 * check, change the order through PlaceOrderProcessor and then reload the whole display. The edit
 * and back buttons all send the shopper to the shipping address step for the same order.
 */
#region
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
#endregion

namespace Lanvoza.Business.Controls
{
    public class SubmmitOrder : Lanvoza.Web.Controls.TemplatedWebControl
    {
        #region Fields

        // Fields
        private HtmlTable tblShipping;
        private HtmlTable tblAddress;
        private Literal litShipTo;
        private Literal litAddress;
        private Literal litZipCode;
        private Literal litEmailAddress;
        private Literal litCellPhone;
        private Literal litTelPhone;
        private Literal litShippingModeName;
        private Literal litPaymentName;
        private RegionsSelectWithDropDownList radlRegion;
        /// <summary>
        /// Only the three edit buttons are checked for null before their events are wired. The
        /// back, create-order and coupon buttons and both gift grids must exist in the skin, or
        /// AttachChildControls throws a NullReferenceException.
        /// </summary>
        private IButton lkbtnEditAddress = null;
        private IButton lkbEditMode = null;
        private IButton litEditpayment = null;
        private IButton btnProStep = null;
        private IButton btnCreateOrder = null;
        private IButton btnCoupon = null;
        private Common_ShoppingCart_BuyProductList grdCartProduct;
        private Literal litOptionPrice;
        private Common_ShoppingCart_OrderOption grdOrderOptions;
        private Literal litCartMoney;
        private Literal litAllWeight;
        private Literal litShipPrice;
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
        private TextBox txtCoupon;
        private Common_ShoppingCart_CouponPirce litCouponAmout;
        private Literal litCouponName;
        /// <summary>
        /// Read from the query string on every request in AttachChildControls. If the parameter is
        /// missing it is null, and that null is passed unchanged to every order lookup, gift change
        /// and redirect URL.
        /// </summary>
        private string orderId;
        HiContext hiContext = HiContext.Current;

        #endregion

        protected override void OnInit(EventArgs e)
        {
            // Only a null SkinName falls back to the default skin path. An empty string is not
            // null, so it is used as the file name as given.
            if (this.SkinName == null)
            {
                ExternalSkinFileName = "Shop/Skin-SubmmitOrder.ascx";
            }
            else
            {
                ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // The id must be read before any handler runs, because each handler uses this field to
            // re-read the order.
            orderId = this.Page.Request.QueryString["orderId"];
            // Each FindControl result is cast directly to its expected type. A control of a
            // different type under one of these ids throws InvalidCastException, while a missing
            // control leaves the field null.
            this.tblShipping = (HtmlTable)this.FindControl("tblShipping");
            this.tblAddress = (HtmlTable)this.FindControl("tblAddress");
            this.litShipTo = (Literal)this.FindControl("lit_Common_ShoppingCart_AConsigneeName");
            this.litAddress = (Literal)this.FindControl("lit_Common_ShoppingCart_AConsigneeDetailedAdd");
            this.litZipCode = (Literal)this.FindControl("lit_Common_ShoppingCart_AConsigneePostCode");
            this.litEmailAddress = (Literal)this.FindControl("lit_Common_ShoppingCart_AConsigneeEmail");
            this.litCellPhone = (Literal)this.FindControl("lit_Common_ShoppingCart_AConsigneeHandSet");
            this.litTelPhone = (Literal)this.FindControl("lit_Common_ShoppingCart_AConsigneeTel");
            this.litPaymentName = (Literal)this.FindControl("lit_Common_ShoppingCart_APayment");
            this.litShippingModeName = (Literal)this.FindControl("lit_Common_ShoppingCart_AShippingMode");
            this.radlRegion = (RegionsSelectWithDropDownList)this.FindControl("radlRegion");
            this.lkbtnEditAddress = ButtonManager.Create(this.FindControl("lkbtnEditAddress"));
            this.lkbEditMode = ButtonManager.Create(this.FindControl("lkbEditMode"));
            this.litEditpayment = ButtonManager.Create(this.FindControl("litEditpayment"));
            this.btnProStep = ButtonManager.Create(this.FindControl("btn_Common_ShoppingCart_BackButton"));
            this.btnCreateOrder = ButtonManager.Create(this.FindControl("btn_Common_ShoppingCart_CreateOrderButton"));
            this.grdCartProduct = (Common_ShoppingCart_BuyProductList)this.FindControl("list_Common_ShoppingCart_BuyProductList");
            this.litOptionPrice = (Literal)this.FindControl("lit_Common_ShoppingCart_OptionPrice");
            this.grdOrderOptions = (Common_ShoppingCart_OrderOption)this.FindControl("list_Common_ShoppingCart_OrderOption");
            this.litCartMoney = (Literal)this.FindControl("lit_Common_ShoppingCart_CartMoney");
            this.litAllWeight = (Literal)this.FindControl("lit_Common_ShoppingCart_AllWeight");
            this.litShipPrice = (Literal)this.FindControl("lit_Common_ShoppingCart_Carriage");
            this.litPaymentMoney = (Literal)this.FindControl("lit_Common_ShoppingCart_PayPoundage");
            this.litPoint = (Literal)this.FindControl("lit_Common_ShoppingCart_Point");
            this.litTotalMoney = (Literal)this.FindControl("lit_Common_ShoppingCart_ALLSubtotal");
            this.litFeeFreeName = (Literal)this.FindControl("lit_Common_ShoppingCart_FeeFreeName");
            this.litFeeFreePrice = (Literal)this.FindControl("lit_Common_ShoppingCart_FeeFreePrice");
            this.litDiscountName = (Literal)this.FindControl("lit_Common_ShoppingCart_DiscountName");
            this.litDiscountPirce = (Literal)this.FindControl("lit_Common_ShoppingCart_DiscountPirce");
            this.litPresentName = (Literal)this.FindControl("lit_Common_ShoppingCart_PresentName");
            this.litGiftPrice = (Literal)this.FindControl("lit_Common_ShoppingCart_GiftPrice");
            this.litGiftCostPirce = (Literal)this.FindControl("lit_Common_ShoppingCart_GiftCostPirce");
            this.grdGifts = (Common_ShoppingCart_SelectGift)this.FindControl("list_Common_ShoppingCart_SelectGift");
            this.grdSaleGifts = (Common_ShoppingCart_PresentGiftList)this.FindControl("grd_Common_ShoppingCart_PresentGiftList");
            this.txtMessage = (TextBox)this.FindControl("txt_Common_ShoppingCart_GuestBook");
            this.txtCoupon = (TextBox)this.FindControl("txt_Common_ShoppingCart_VoucherNumber");
            this.btnCoupon = ButtonManager.Create(this.FindControl("btn_Common_ShoppingCart_CouponButton"));
            this.litCouponAmout = (Common_ShoppingCart_CouponPirce)this.FindControl("lit_Common_ShoppingCart_CouponPirce");
            this.litCouponName = (Literal)this.FindControl("litCouponName");
            if (this.lkbtnEditAddress != null)
            {
                this.lkbtnEditAddress.Click += new System.EventHandler(this.lkbtnEditAddress_Click);
            }
            if (this.lkbEditMode != null)
            {
                this.lkbEditMode.Click += new System.EventHandler(this.lkbEditMode_Click);
            }
            if (this.litEditpayment != null)
            {
                this.litEditpayment.Click += new System.EventHandler(this.litEditpayment_Click);
            }
            this.btnProStep.Click += new System.EventHandler(this.btnProStep_Click);
            this.btnCreateOrder.Click += new System.EventHandler(this.btnCreateOrder_Click);
            this.grdSaleGifts.SaleGiftRowCommand += new System.Web.UI.WebControls.GridViewCommandEventHandler(this.grdSaleGifts_SaleGiftRowCommand);
            this.grdGifts.SelectGiftRowDeleting += new System.Web.UI.WebControls.GridViewDeleteEventHandler(this.grdGifts_SelectGiftRowDeleting);
            this.btnCoupon.Click += new EventHandler(this.btnCoupon_Click);
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("SubmitOrder", "IDS_PageTitle"), HiContext.Current.Context);
            // The display is filled only on the first request. On a postback, only the handlers
            // that change the order call LoadOrderData again, so a postback that changes nothing
            // does not rebind the data.
            if (!Page.IsPostBack)
            {
                LoadOrderData();
            }
        }

        #region Load Methods

        /// <summary>
        /// All display sections are filled from one OrderInfo read here, so the totals and the
        /// lists shown come from the same state of the order.
        /// </summary>
        private void LoadOrderData()
        {
            //得到订购单
            OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(orderId);
            // The ownership check comes before any binding. An order that is not the current
            // user's sends the browser back to the shopping cart instead of showing its details.
            if (!EditShoppingCart.IsCurrentUserCart(order))
            {
                HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shoppingCart"));
                return;
            }
            //加载地址
            this.ShowShippingAddress(order);
            //加载商品
            this.BindProductData(order);
            //加载配送方式
            this.ShowShippingMode(order);
            //加载订单包装
            BindOrderOptions(order);
            //加载支付方式
            this.ShowShippingPayment(order);
            //加载优惠活动
            this.BindPromote(order);
            //加载订单赠送礼品
            this.BindOrderGifts(order);
            //加载订单价格
            litTotalMoney.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetTotal()));
            // Invariant culture keeps the decimal separator the same whatever the request culture
            // is.
            litAllWeight.Text = order.Weight.ToString(CultureInfo.InvariantCulture);

        }

        #endregion

        #region Events

        private void grdGifts_SelectGiftRowDeleting(object sender, System.Web.UI.WebControls.GridViewDeleteEventArgs e)
        {
            // The order is looked up again here, because this handler runs on a postback where
            // LoadOrderData has not run. If the check fails, nothing changes and the page is
            // rendered without rebinding.
            if (!EditShoppingCart.IsCurrentUserCart(Lanvoza.Common.Order.GetOrderInfo(orderId)))
            {
                return;
            }
            GridView grd = (GridView)sender;
            // The grid must have its DataKeyNames set to an int gift id. Any other key type makes
            // this unboxing cast throw.
            int giftid = (int)grd.DataKeys[e.RowIndex].Value;
            PlaceOrderProcessor.RemoveGift(orderId, giftid);
            LoadOrderData();
        }

        private void grdSaleGifts_SaleGiftRowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            // Other row commands from the promotion gift grid are ignored.
            if (e.CommandName == "Select")
            {
                if (!EditShoppingCart.IsCurrentUserCart(Lanvoza.Common.Order.GetOrderInfo(orderId)))
                {
                    return;
                }
                // CommandArgument must be convertible to an integer, or Convert.ToInt32 throws
                // before the order is touched.
                int giftid = Convert.ToInt32(e.CommandArgument);
                GiftInfo gift = ProductCatalog.GetGiftDetails(giftid);
                OrderGiftInfo orderGift = new OrderGiftInfo();
                orderGift.GiftId = gift.GiftId;
                orderGift.GiftName = gift.Name;
                orderGift.CostPrice = gift.CostPrice;
                // The gift's sale price becomes the adjusted price on the order, and
                // BindOrderGifts later adds these prices up.
                orderGift.AdjustedPrice = gift.SalePrice;
                orderGift.Weight = gift.Weight;
                PlaceOrderProcessor.AddGift(orderId, orderGift);
                LoadOrderData();
            }
        }

        private void btnCoupon_Click(object sender, System.EventArgs e)
        {
            // A blank or whitespace-only code returns at once, without reading the order.
            if (string.IsNullOrEmpty(this.txtCoupon.Text.Trim()))
            {
                return;
            }
            OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(orderId);
            if (!EditShoppingCart.IsCurrentUserCart(order))
            {
                return;
            }
            PlaceOrderProcessor.UseCoupon(order, txtCoupon.Text.Trim());
            LoadOrderData();
        }

        private void btnCreateOrder_Click(object sender, EventArgs e)
        {
            OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(orderId);
            // Submission needs both an owned order and an empty result from CheckOrderStock. If
            // either condition fails, or SubmitOrder returns false, the handler ends quietly and
            // nothing on the page is rebound.
            if (EditShoppingCart.IsCurrentUserCart(order) && (PlaceOrderProcessor.CheckOrderStock(order).Count == 0))
            {
                // The shopper's message is trimmed and HTML-encoded before it is stored as the
                // order remark.
                order.Remark = Globals.HtmlEncode(txtMessage.Text.Trim());
                if (PlaceOrderProcessor.SubmitOrder(order))
                {
                    // The cart is cleared only after SubmitOrder reports success, so a failed
                    // submission leaves the cart intact.
                    ShoppingCartProcessor.ClearShoppingCart();

                    HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("FinishOrder", new object[] { orderId }));
                }
            }
        }

        private void btnProStep_Click(object sender, EventArgs e)
        {
            HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shippingAddress", new object[] { orderId }));
        }

        private void litEditpayment_Click(object sender, EventArgs e)
        {
            HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shippingAddress", new object[] { orderId }));
        }

        private void lkbEditMode_Click(object sender, EventArgs e)
        {
            HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shippingAddress", new object[] { orderId }));
        }

        private void lkbtnEditAddress_Click(object sender, EventArgs e)
        {
            HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shippingAddress", new object[] { orderId }));
        }

        #endregion

        #region private Methods
        private void ShowShippingAddress(OrderInfo order)
        {
            int? regionId;
            // The address table is made visible every time the address is shown.
            this.tblAddress.Visible = true;
            this.litShipTo.Text = order.ShipTo;
            regionId = order.RegionId;
            // RegionId is nullable and is passed through as it is, so the region selector gets
            // null when the order has no region.
            radlRegion.SelectedRegionId = regionId;            
            this.litAddress.Text = order.Address;
            this.litZipCode.Text = order.ZipCode;
            this.litEmailAddress.Text = order.EmailAddress;
            this.litCellPhone.Text = order.CellPhone;
            this.litTelPhone.Text = order.TelPhone;
        }

        private void ShowShippingMode(OrderInfo order)
        {
            this.litShippingModeName.Text = order.ModeName;
            // Each amount is scaled by CurrencyManager.ScaleMoney before it is formatted. The same
            // pattern is used for every money value shown on the page.
            this.litShipPrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedFreight));
        }

        private void BindOrderOptions(OrderInfo order)
        {
            grdOrderOptions.DataSource = order.OrderOptions;
            grdOrderOptions.DataBind();
            litOptionPrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.OptionPrice));
        }

        private void BindProductData(OrderInfo order)
        {
            grdCartProduct.DataSource = order.LineItems;
            grdCartProduct.DataBind();
            // GetAmount is the product subtotal, which BindPromote also uses to choose present
            // gifts and to work out the percentage discount.
            litCartMoney.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetAmount()));
            this.litPoint.Text = order.TotalPoints.ToString(CultureInfo.InvariantCulture);
        }

        private void ShowShippingPayment(OrderInfo order)
        {
            this.litPaymentName.Text = order.PaymentType;
            this.litPaymentMoney.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedPayCharge));
        }

        private void BindPromote(OrderInfo order)
        {
            // The list of gifts to pick from is bound only while the order holds fewer gifts than
            // the promotion allows. For example, with PresentCount 2, an order with one gift still
            // sees the list, but an order with two gifts does not get it bound.
            PresentInfo gifs = PromoteProcessor.GetPresentGifts(order.GetAmount());
            if ((gifs != null) && (order.Gifts.Count < gifs.PresentCount))
            {
                this.grdSaleGifts.DataSource = gifs.Gifts;
                this.grdSaleGifts.DataBind();
            }
            if (!string.IsNullOrEmpty(order.ActivityName))
            {
                this.litFeeFreeName.Text = order.ActivityName;
                // The amount shown as waived is the sum of the charges whose free flags are set.
                // For example, with freight 10, pay charge 2 and option price 3, where EightFree
                // and ProcedureFeeFree are true, the amount shown is 12.
                decimal feeFreePirce = new decimal();
                if (order.EightFree)
                {
                    feeFreePirce = feeFreePirce + order.AdjustedFreight;
                }
                if (order.ProcedureFeeFree)
                {
                    feeFreePirce = feeFreePirce + order.AdjustedPayCharge;
                }
                if (order.OrderOptionFree)
                {
                    feeFreePirce = feeFreePirce + order.OptionPrice;
                }
                this.litFeeFreePrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(feeFreePirce));
            }
            // A discount is shown only when it has a name, a positive amount, a positive value and
            // a value type that is a defined DiscountValueType member.
            if (!string.IsNullOrEmpty(order.DiscountName) && order.DiscountAmount > 0 && order.DiscountValue > 0 && Enum.IsDefined(typeof(DiscountValueType), order.DiscountValueType))
            {
                this.litDiscountName.Text = order.DiscountName;
                if (order.DiscountValueType == DiscountValueType.FixedValue)
                {
                    this.litDiscountPirce.Text = "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.DiscountValue));
                }
                else
                {
                    // For a non-fixed type, DiscountValue is read in tenths. For example, with a
                    // subtotal of 200 and a DiscountValue of 8, the result is 200 - 200 * 0.8 =
                    // 40, which is shown as "-40".
                    this.litDiscountPirce.Text = "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetAmount() - (order.GetAmount() * (order.DiscountValue / 10))));
                }
            }
            // The coupon name and value are shown only once the order carries a coupon code.
            if (!string.IsNullOrEmpty(order.CouponCode))
            {
                this.litCouponName.Text = order.CouponName;
                this.litCouponAmout.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.CouponValue));
            }
        }

        private void BindOrderGifts(OrderInfo order)
        {
            // A null order is fetched again by orderId, so the parameterless overload binds the
            // current stored state of the order.
            if (order == null)
            {
                order = Lanvoza.Common.Order.GetOrderInfo(orderId);
            }
            grdGifts.DataSource = order.Gifts;
            grdGifts.DataBind();
            decimal totalGiftPrice = 0;
            // The gift total is the sum of each gift's AdjustedPrice. For example, gifts priced 5
            // and 0 give 5.
            foreach (var gift in order.Gifts)
            {
                totalGiftPrice += gift.AdjustedPrice;
            }
            litGiftPrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(totalGiftPrice));
        }

        private void BindOrderGifts()
        {
            this.BindOrderGifts(null);
        }
        #endregion
    }
}
