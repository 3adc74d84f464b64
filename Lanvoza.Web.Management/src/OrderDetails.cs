/*
 * Shows one order's full details to an administrator, read-only. AttachChildControls reads the
 * order id from the query string and looks up every templated child control into a field. On the
 * first request only, LoadOrderData fetches the order and passes it through separate bind methods
 * for line items and history, status and shipping address, amounts and promotions, refund, and the
 * purchaser's account. The edit-order link starts hidden and is revealed only for an unpaid order
 * that is not closed. All bind methods write into the shared control fields, so those fields must
 * be attached before any binding runs.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.Customers.Components;
    using Lanvoza.Plugins;
    using Lanvoza.Promotions.Components;
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The privilege attribute sits on the class as a whole, so it applies to every request for
    /// this control, postbacks included.
    /// </summary>
    [PrivilegeCheck(Privilege.OrderView)]
    public class OrderDetails : AdminTemplatedWebControl
    {
        /// <summary>
        /// Each control field below is filled in AttachChildControls by FindControl, using an ID
        /// equal to the field's own name, and is null if the template has no control with that ID.
        /// </summary>
        private DataList dlstOrderItems;
        private GridView grdOrderGift;
        private GridView grdOrderActionHistorys;
        private GridView grdOrderOption;
        private ActivityStatusLabel lblOrderActivityStatus;
        private PaymentStatusLabel lblOrderPaymentStatus;
        private ShippingStatusLabel lblOrderShippingStatus;
        private RefundStatusLabel lblOrderRefundStatus;
        private Literal litOrderId;
        private FormatedMoneyLabelForAdmin litOrderPrice;
        private FormatedTimeLabel litDateTime;
        private Literal litUserName;
        private Literal litRankName;
        private Literal lblShipTo;
        private Literal lblRegion;
        private Literal lblAddress;
        private Literal lblZipcode;
        private Literal lblTellPhone;
        private Literal lblPhone;
        private Literal litEmailAddress;
        private Literal litShipOrderNumber;
        private Literal litCoupon;
        private Literal litWeight;
        private Literal litAmount;
        private Literal litGiftAmount;
        private Literal litPresentName;
        private Literal litDiscountValue;
        private Literal litFreight;
        private Literal litPayCharge;
        private Literal litOptionPrice;
        private Literal litCouponValue;
        private Literal litDiscount;
        private Literal litPoints;
        private Literal litTotalPrice;
        private Literal lblPaymentType;
        private Literal lblModeName;
        private Literal litRemark;
        private Literal litRealModeName;
        private Panel plOrderSended;
        private Panel plExpress;
        /// <summary>
        /// This anchor is only ever switched to visible, in BindShippingAddress; when the express
        /// conditions are not met it keeps whatever visibility the template gives it.
        /// </summary>
        private HtmlAnchor power;
        private Literal litTotalBalance;
        private Literal litIsOrderRefund;
        private Literal litRefundOrderRemark;
        private Panel refundPanel;
        private HyperLink btnHlPostOrder;
        private Literal litlPaymentPrice;
        private Literal litlShipPrice;
        private Literal litActivity;
        private Literal litDiscountActivity;
        private Literal ltrExpressData;
        private Literal lblPurchaser;
        private Literal lblPurchaserTellPhone;
        private Literal litPurchaserEmailAddress;
        private Literal lblPurchaserRegion;
        private Literal lblPurchaserAddress;
        private Literal lblPurchaserPhone;
        private Literal lblPurchaserQQ;
        private Literal lblPurchaserMSN;
        /// <summary>
        /// Raw "orderId" query-string value; it is null when the parameter is absent and is passed
        /// unchanged both to the order lookup and into the edit-order URL.
        /// </summary>
        private string orderId;

        /// <summary>
        /// Binds the template's controls to fields, then loads data only when the request is not a
        /// postback. The control lookups must finish first, because every bind method writes
        /// straight into these fields.
        /// </summary>
        protected override void AttachChildControls()
        {
            // Read before anything else so LoadOrderData and the edit link both use the same id.
            this.orderId = this.Page.Request.QueryString["orderId"];
            // Direct casts: a control whose type differs from the field's type throws
            // InvalidCastException, while a missing control just leaves the field null.
            this.lblOrderActivityStatus = (ActivityStatusLabel) this.FindControl("lblOrderActivityStatus");
            this.lblOrderPaymentStatus = (PaymentStatusLabel) this.FindControl("lblOrderPaymentStatus");
            this.lblOrderShippingStatus = (ShippingStatusLabel) this.FindControl("lblOrderShippingStatus");
            this.lblOrderRefundStatus = (RefundStatusLabel) this.FindControl("lblOrderRefundStatus");
            this.litOrderId = (Literal) this.FindControl("litOrderId");
            this.litOrderPrice = (FormatedMoneyLabelForAdmin)this.FindControl("litOrderPrice");
            this.litDateTime = (FormatedTimeLabel) this.FindControl("litDateTime");
            this.litUserName = (Literal) this.FindControl("litUserName");
            this.litRankName = (Literal) this.FindControl("litRankName");
            this.dlstOrderItems = (DataList) this.FindControl("dlstOrderItems");
            this.grdOrderGift = (GridView) this.FindControl("grdOrderGift");
            this.grdOrderActionHistorys = (GridView) this.FindControl("grdOrderActionHistorys");
            this.grdOrderOption = (GridView) this.FindControl("grdOrderOption");
            this.lblShipTo = (Literal) this.FindControl("lblShipTo");
            this.lblRegion = (Literal) this.FindControl("lblRegion");
            this.lblAddress = (Literal) this.FindControl("lblAddress");
            this.lblZipcode = (Literal) this.FindControl("lblZipcode");
            this.lblTellPhone = (Literal) this.FindControl("lblTellPhone");
            this.lblPhone = (Literal) this.FindControl("lblPhone");
            this.litEmailAddress = (Literal) this.FindControl("litEmailAddress");
            this.litShipOrderNumber = (Literal) this.FindControl("litShipOrderNumber");
            this.litWeight = (Literal) this.FindControl("litWeight");
            this.litAmount = (Literal) this.FindControl("litAmount");
            this.litGiftAmount = (Literal) this.FindControl("litGiftAmount");
            this.litPresentName = (Literal) this.FindControl("litPresentName");
            this.litDiscountValue = (Literal) this.FindControl("litDiscountValue");
            this.litFreight = (Literal) this.FindControl("litFreight");
            this.litPayCharge = (Literal) this.FindControl("litPayCharge");
            this.litOptionPrice = (Literal) this.FindControl("litOptionPrice");
            this.litCouponValue = (Literal) this.FindControl("litCouponValue");
            this.litDiscount = (Literal) this.FindControl("litDiscount");
            this.litPoints = (Literal) this.FindControl("litPoints");
            this.litTotalPrice = (Literal) this.FindControl("litTotalPrice");
            this.lblPaymentType = (Literal) this.FindControl("lblPaymentType");
            this.lblModeName = (Literal) this.FindControl("lblModeName");
            this.litRemark = (Literal) this.FindControl("litRemark");
            this.litRealModeName = (Literal) this.FindControl("litRealModeName");
            this.plOrderSended = (Panel) this.FindControl("plOrderSended");
            this.plExpress = (Panel) this.FindControl("plExpress");
            this.power = (HtmlAnchor) this.FindControl("power");
            this.litTotalBalance = (Literal) this.FindControl("litTotalBalance");
            this.litIsOrderRefund = (Literal) this.FindControl("litIsOrderRefund");
            this.litRefundOrderRemark = (Literal) this.FindControl("litRefundOrderRemark");
            this.refundPanel = (Panel) this.FindControl("refundPanel");
            this.btnHlPostOrder = (HyperLink) this.FindControl("btnHlPostOrder");
            this.litlPaymentPrice = (Literal) this.FindControl("litlPaymentPrice");
            this.litlShipPrice = (Literal) this.FindControl("litlShipPrice");
            this.litActivity = (Literal) this.FindControl("litActivity");
            this.litDiscountActivity = (Literal) this.FindControl("litDiscountActivity");
            this.ltrExpressData = (Literal) this.FindControl("ltrExpressData");
            this.lblPurchaser = (Literal) this.FindControl("lblPurchaser");
            this.litPurchaserEmailAddress = (Literal) this.FindControl("litPurchaserEmailAddress");
            this.lblPurchaserRegion = (Literal) this.FindControl("lblPurchaserRegion");
            this.lblPurchaserAddress = (Literal) this.FindControl("lblPurchaserAddress");
            this.lblPurchaserPhone = (Literal) this.FindControl("lblPurchaserPhone");
            this.lblPurchaserTellPhone = (Literal) this.FindControl("lblPurchaserTellPhone");
            this.lblPurchaserQQ = (Literal) this.FindControl("lblPurchaserQQ");
            this.lblPurchaserMSN = (Literal) this.FindControl("lblPurchaserMSN");
            this.litCoupon = (Literal) this.FindControl("litCoupon");
            // On a postback nothing is fetched or rebound here, so the order data is loaded once
            // per first visit.
            if (!this.Page.IsPostBack)
            {
                // The link is hidden up front so that it stays hidden when the order is not found
                // or does not meet the editing condition in LoadOrderData.
                this.btnHlPostOrder.Visible = false;
                this.LoadOrderData();
            }
        }

        /// <summary>
        /// Fetches the order and, if one exists, runs each bind step against it; when no order is
        /// found, no data is bound and the page keeps its template defaults.
        /// </summary>
        private void LoadOrderData()
        {
            OrderInfo order = Orders.GetOrderInfo(this.orderId);
            if (order != null)
            {
                // Order matters: BindShippingAddress sets the user-name label from the order, and
                // BindPurchaserInfo, which runs later, may overwrite it with the anonymous-user
                // text.
                this.BindOrderItems(order);
                this.BindShippingAddress(order);
                this.BindPromte(order);
                this.BindRefundOrder(order);
                this.BindPurchaserInfo(order.UserId);
                // Editing is offered only while payment is outstanding and the order is still
                // open; for example, an unpaid but closed order shows no link.
                if ((order.PaymentStatus == PaymentStatus.NotYetPaid) && (order.ActivityStatus != ActivityStatus.Closed))
                {
                    this.btnHlPostOrder.Visible = true;
                    // The site's URL table formats the "admin_EditOrder" pattern with the order id
                    // as its only argument.
                    this.btnHlPostOrder.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_EditOrder", new object[] { this.orderId });
                }
            }
        }

        /// <summary>
        /// Fills the item list, gifts, options and action history grids, and the weight text.
        /// </summary>
        private void BindOrderItems(OrderInfo order)
        {
            this.dlstOrderItems.DataSource = order.LineItems;
            this.dlstOrderItems.DataBind();
            IList<OrderGiftInfo> gifts = order.Gifts;
            // The gift grid is bound only when there is at least one gift; with none it is left
            // unbound.
            if (gifts.Count > 0)
            {
                this.grdOrderGift.DataSource = gifts;
                this.grdOrderGift.DataBind();
            }
            this.grdOrderOption.DataSource = order.OrderOptions;
            this.grdOrderOption.DataBind();
            // Action history is not part of OrderInfo; it is fetched separately by order id.
            this.grdOrderActionHistorys.DataSource = Orders.GetOrderActionHistorys(order.OrderId);
            this.grdOrderActionHistorys.DataBind();
            // Invariant culture keeps the decimal separator fixed regardless of the server's
            // culture.
            this.litWeight.Text = order.Weight.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes the price breakdown. Each money value goes through ScaleMoney and then
        /// FormatMoney before display, unlike the admin-formatted charges in BindShippingAddress.
        /// </summary>
        private void BindPromte(OrderInfo order)
        {
            this.litAmount.Text = Sales.FormatMoney(Sales.ScaleMoney(order.GetGoodsAmount()));
            this.litGiftAmount.Text = Sales.FormatMoney(Sales.ScaleMoney(order.GetGiftAmount()));
            this.litPresentName.Text = order.PresentName;
            // A discount row is shown only when all four hold: the discount has a name, both its
            // amount and value are positive, and its value type is a defined enum member.
            // Otherwise the "nothing" resource text is used.
            if (!string.IsNullOrEmpty(order.DiscountName) && ((order.DiscountAmount > 0M) && ((order.DiscountValue > 0M) && Enum.IsDefined(typeof(DiscountValueType), order.DiscountValueType))))
            {
                this.litDiscountActivity.Text = order.DiscountName;
                // For the Currency type the stored value is the discount itself; any other defined
                // type treats the value as a rate out of 10.
                if (order.DiscountValueType == DiscountValueType.Currency)
                {
                    this.litDiscountValue.Text = "-" + Sales.FormatMoney(Sales.ScaleMoney(order.DiscountValue));
                }
                else
                {
                    // Discount = goods amount × (10 − value) / 10; for example, goods 200 with
                    // value 8 gives 200 × 2 / 10 = 40, shown as "-40" after formatting.
                    this.litDiscountValue.Text = "-" + Sales.FormatMoney(Sales.ScaleMoney(((order.GetGoodsAmount() * (10M - order.DiscountValue)) / 10M)));
                }
            }
            else
            {
                // Same global resource key used for the empty activity name below.
                this.litDiscountValue.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_CommonField_Nothing");
            }
            this.litFreight.Text = Sales.FormatMoney(Sales.ScaleMoney(order.AdjustedFreight));
            this.litPayCharge.Text = Sales.FormatMoney(Sales.ScaleMoney(order.AdjustedPayCharge));
            this.litOptionPrice.Text = Sales.FormatMoney(Sales.ScaleMoney(order.GetOptionPrice()));
            if (!string.IsNullOrEmpty(order.ActivityName))
            {
                this.litActivity.Text = order.ActivityName;
            }
            else
            {
                this.litActivity.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_CommonField_Nothing");
            }
            // With a coupon name the text reads "[name]-amount"; without one it is just "-amount",
            // so a zero coupon still shows a formatted zero.
            if (!string.IsNullOrEmpty(order.CouponName))
            {
                this.litCoupon.Text = "[" + order.CouponName + "]-" + Sales.FormatMoney(Sales.ScaleMoney(order.CouponValue));
            }
            else
            {
                this.litCoupon.Text = "-" + Sales.FormatMoney(Sales.ScaleMoney(order.CouponValue));
            }
            // Unlike litCoupon, this field always carries the bare negative amount without the
            // coupon name.
            this.litCouponValue.Text = "-" + Sales.FormatMoney(Sales.ScaleMoney(order.CouponValue));
            this.litDiscount.Text = Sales.FormatMoney(Sales.ScaleMoney(order.AdjustedDiscount));
            this.litPoints.Text = order.TotalPoints.ToString(CultureInfo.InvariantCulture);
            // The grand total comes from the order's own GetTotal; the same total is also set on
            // litOrderPrice in BindShippingAddress.
            this.litTotalPrice.Text = Sales.FormatMoney(Sales.ScaleMoney(order.GetTotal()));
        }

        /// <summary>
        /// Looks up the buyer's account by id and fills the purchaser fields. A null or anonymous
        /// user gets the fixed anonymous-user text in the user-name label; only a non-anonymous
        /// user gets a rank name.
        /// </summary>
        private void BindPurchaserInfo(int userId)
        {
            User user = Users.GetUser(userId, false);
            if ((user == null) || user.IsAnonymous)
            {
                this.litUserName.Text = "匿名用户";
                // A missing account stops here, leaving every purchaser field empty; an anonymous
                // but existing account still falls through and fills the fields below.
                if (user == null)
                {
                    return;
                }
            }
            else
            {
                // The rank name is shown in parentheses, for example "(Gold)", and is left blank
                // if no rank matches.
                UserRankInfo memberRank = MemberManager.GetMemberRank(user.UserRank.Value);
                if (memberRank != null)
                {
                    this.litRankName.Text = "(" + memberRank.Name + ")";
                }
            }
            // Shows the username alone, or "username[real name]" when a real name is set, for
            // example "buyer01[Real Name]".
            if (string.IsNullOrEmpty(user.RealName))
            {
                this.lblPurchaser.Text = HttpUtility.HtmlEncode(user.Username);
            }
            else
            {
                this.lblPurchaser.Text = HttpUtility.HtmlEncode(user.Username + "[" + user.RealName + "]");
            }
            this.litPurchaserEmailAddress.Text = HttpUtility.HtmlEncode(user.Email);
            // The region label is set only when the user has a region id and that id resolves to a
            // region; otherwise it keeps its template text.
            if (user.RegionId.HasValue)
            {
                Lanvoza.SalesManagement.Components.RegionInfo region = Sales.GetRegion(user.RegionId.Value);
                if (region != null)
                {
                    this.lblPurchaserRegion.Text = region.RegionName;
                }
            }
            this.lblPurchaserAddress.Text = HttpUtility.HtmlEncode(user.Address);
            this.lblPurchaserPhone.Text = HttpUtility.HtmlEncode(user.CellPhone);
            this.lblPurchaserTellPhone.Text = HttpUtility.HtmlEncode(user.TelPhone);
            this.lblPurchaserQQ.Text = HttpUtility.HtmlEncode(user.QQ);
            this.lblPurchaserMSN.Text = HttpUtility.HtmlEncode(user.MSN);
        }

        /// <summary>
        /// Shows the refund panel with balance, refund flag and remark when a refund record exists
        /// for the order, and hides the panel explicitly when none does.
        /// </summary>
        private void BindRefundOrder(OrderInfo order)
        {
            RefundOrderInfo refundOrderInfo = Orders.GetRefundOrderInfo(order.OrderId);
            if (refundOrderInfo != null)
            {
                this.refundPanel.Visible = true;
                this.litTotalBalance.Text = Sales.FormatMoney(Sales.ScaleMoney(refundOrderInfo.TotalBalance));
                // The yes and no texts come from the global "Resources" file, so their wording is
                // localized there.
                if (refundOrderInfo.IsOrderRefund)
                {
                    this.litIsOrderRefund.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Yes");
                }
                else
                {
                    this.litIsOrderRefund.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "No");
                }
                this.litRefundOrderRemark.Text = HttpUtility.HtmlEncode(refundOrderInfo.Remark);
            }
            else
            {
                this.refundPanel.Visible = false;
            }
        }

        /// <summary>
        /// Sets the four status labels, the order header, shipping contact fields, payment and
        /// shipping modes with their charges, the express and shipped panels, and the remark.
        /// </summary>
        private void BindShippingAddress(OrderInfo order)
        {
            this.lblOrderActivityStatus.StatusCode = order.ActivityStatus;
            this.lblOrderPaymentStatus.StatusCode = order.PaymentStatus;
            this.lblOrderShippingStatus.StatusCode = order.ShippingStatus;
            this.lblOrderRefundStatus.StatusCode = order.RefundStatus;
            // Same GetTotal value as litTotalPrice, but handed to the money label as a decimal
            // instead of a preformatted string.
            this.litOrderPrice.Money = Convert.ToDecimal(order.GetTotal());
            this.litOrderId.Text = order.OrderId;
            this.litDateTime.Time = order.OrderDate;
            this.litUserName.Text = HttpUtility.HtmlEncode(order.Username);
            this.lblShipTo.Text = HttpUtility.HtmlEncode(order.ShipTo);
            this.lblRegion.Text = HttpUtility.HtmlEncode(order.ShippingRegion);
            this.lblAddress.Text = HttpUtility.HtmlEncode(order.Address);
            this.lblZipcode.Text = HttpUtility.HtmlEncode(order.ZipCode);
            this.lblTellPhone.Text = HttpUtility.HtmlEncode(order.TelPhone);
            this.lblPhone.Text = HttpUtility.HtmlEncode(order.CellPhone);
            this.litEmailAddress.Text = HttpUtility.HtmlEncode(order.EmailAddress);
            // When the ship order number is empty the label is left untouched, so it keeps its
            // template text.
            if (!string.IsNullOrEmpty(order.ShipOrderNumber))
            {
                this.litShipOrderNumber.Text = order.ShipOrderNumber;
            }
            // The pay charge and the freight are each shown next to their matching label:
            // payment type with the pay charge, shipping mode with the freight. Unlike
            // BindPromte, these use FormatMoneyForAdmin without scaling.
            decimal payCharge = order.AdjustedPayCharge;
            decimal freight = order.AdjustedFreight;
            this.lblPaymentType.Text = order.PaymentType;
            this.litlPaymentPrice.Text = Sales.FormatMoneyForAdmin(payCharge);
            this.lblModeName.Text = order.ModeName;
            this.litlShipPrice.Text = Sales.FormatMoneyForAdmin(freight);
            this.litRealModeName.Text = order.RealModeName;
            // The express panel needs both a shipped status and an express company code; a shipped
            // order without a code leaves the panel as the template sets it.
            if ((order.ShippingStatus == ShippingStatus.Shipped) && !string.IsNullOrEmpty(order.ExpressCompanyAbb))
            {
                this.plExpress.Visible = true;
                // The extra anchor appears only when the configured express type equals the
                // literal "kuaidi100".
                if (Express.GetExpressType() == "kuaidi100")
                {
                    this.power.Visible = true;
                }
            }
            // Unlike plExpress, the shipped panel is set explicitly in both branches, so its
            // visibility always follows ShippingStatus.
            if (order.ShippingStatus == ShippingStatus.Shipped)
            {
                this.plOrderSended.Visible = true;
            }
            else
            {
                this.plOrderSended.Visible = false;
            }
            // The remark is HTML-encoded like the other free-text order fields, since a Literal
            // writes its Text into the page as markup.
            this.litRemark.Text = HttpUtility.HtmlEncode(order.Remark);
        }
    }
}
