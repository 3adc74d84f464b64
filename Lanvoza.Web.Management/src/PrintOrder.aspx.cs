/*
 * Builds a printable admin view of one order, chosen by the orderId query-string value.
 * AttachChildControls binds every field to its control in the template by id. On the first request
 * only, LoadOrderData fetches the order once and passes it to three binders: item grids, then
 * status, address and shipping labels, then the price breakdown. A member lookup by the order's
 * UserId follows. The gift grid's DataBound handler is attached before that binding, so it runs
 * while the order loads.
 */
using Lanvoza.Plugins;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Management;
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.PrintOrder)]
    public class PrintOrder : AdminTemplatedWebControl
    {
        private DataList dlstOrderItems;
        private GridView grdOrderGift;
        private GridView grdOrderStatusChanges;
        private GridView grdOrderActionHistorys;
        private GridView grdOrderOption;
        private ActivityStatusLabel lblOrderActivityStatus;
        private PaymentStatusLabel lblOrderPaymentStatus;
        private ShippingStatusLabel lblOrderShippingStatus;
        private RefundStatusLabel lblOrderRefundStatus;
        private Literal litOrderId;


        /// <summary>
        /// Receives the order total as a raw decimal through its Money property, not as formatted
        /// text.
        /// </summary>
        private FormatedMoneyLabelForAdmin litOrderPrice;
        private FormatedTimeLabel litDateTime;
        /// <summary>
        /// Recipient block, filled in BindShippingAddress from the order's own shipping fields.
        /// </summary>
        private Literal lblShipTo;
        private Literal lblRegion;
        private Literal lblAddress;
        private Literal lblZipcode;
        private Literal lblTellPhone;
        private Literal lblPhone;
        private Literal litEmailAddress;
        private Literal litShipOrderNumber;




        /// <summary>
        /// Price breakdown block, filled entirely by BindPromte.
        /// </summary>
        private Literal litCoupon;
        private Literal litAmount;
        private Literal litDiscountValue;
        private Literal litFreight;
        private Literal litPayCharge;
        private Literal litOptionPrice;
        private Literal litCouponValue;
        private Literal litDiscount;
        private Literal litPoints;
        private Literal litTotalPrice;
        private Literal litWeight;
        private Literal lblPaymentType;
        private Literal lblModeName;
        private Literal litRemark;
        private Literal litTotalBalance;
        private Literal litIsOrderRefund;
        private Literal litRefundOrderRemark;
        private Panel refundPanel;
        private Literal litGiftAmount;
        /// <summary>
        /// These two get admin-formatted amounts in BindShippingAddress. The three litl…Activity
        /// literals that follow only ever have activity names appended to them in BindPromte.
        /// </summary>
        private Literal litlPaymentPrice;
        private Literal litlShipPrice;
        private Literal litlFreightActivity;
        private Literal litlPayChargeActivity;
        private Literal litlOptionActivity;
        private Literal litDiscountActivity;

        /// <summary>
        /// Purchaser block, filled from the member record in BindPurchaserInfo rather than from the
        /// order.
        /// </summary>
        private Literal lblPurchaser;
        private Literal lblPurchaserTellPhone;

        private Literal litPurchaserEmailAddress;
        private Literal lblPurchaserRegion;
        private Literal lblPurchaserAddress;
        private Literal lblPurchaserPhone;
        /// <summary>
        /// Raw query-string value, which is null when the parameter is absent.
        /// </summary>
        private String orderId= null;

        protected override void AttachChildControls()
        {
           
            // Set on every request, postbacks included, before the first-load check below.
            orderId = Page.Request.QueryString["orderId"];
            // Each id must exist in the template with a control of the cast type, or the cast
            // throws InvalidCastException.
            lblOrderActivityStatus = (ActivityStatusLabel)this.FindControl("lblOrderActivityStatus");
            lblOrderPaymentStatus = (PaymentStatusLabel)this.FindControl("lblOrderPaymentStatus");
            lblOrderShippingStatus = (ShippingStatusLabel)this.FindControl("lblOrderShippingStatus");
            lblOrderRefundStatus = (RefundStatusLabel)this.FindControl("lblOrderRefundStatus");
            litOrderId = (Literal)this.FindControl("litOrderId");
            litOrderPrice = (FormatedMoneyLabelForAdmin)this.FindControl("litOrderPrice");
            litDateTime = (FormatedTimeLabel)this.FindControl("litDateTime");
            dlstOrderItems = (DataList)this.FindControl("dlstOrderItems");
            grdOrderGift = (GridView)this.FindControl("grdOrderGift");
            grdOrderStatusChanges = (GridView)this.FindControl("grdOrderStatusChanges");
            grdOrderActionHistorys = (GridView)this.FindControl("grdOrderActionHistorys");
            grdOrderOption = (GridView)this.FindControl("grdOrderOption");
            lblShipTo = (Literal)this.FindControl("lblShipTo");
            lblRegion = (Literal)this.FindControl("lblRegion");
            lblAddress = (Literal)this.FindControl("lblAddress");
            lblZipcode = (Literal)this.FindControl("lblZipcode");
            lblTellPhone = (Literal)this.FindControl("lblTellPhone");
            lblPhone = (Literal)this.FindControl("lblPhone");
            litEmailAddress = (Literal)this.FindControl("litEmailAddress");
            litShipOrderNumber = (Literal)this.FindControl("litShipOrderNumber");
            litAmount = (Literal)this.FindControl("litAmount");
            litDiscountValue = (Literal)this.FindControl("litDiscountValue");
            litFreight = (Literal)this.FindControl("litFreight");
            litPayCharge = (Literal)this.FindControl("litPayCharge");
            litOptionPrice = (Literal)this.FindControl("litOptionPrice");
            litCouponValue = (Literal)this.FindControl("litCouponValue");
            litDiscount = (Literal)this.FindControl("litDiscount");
            litPoints = (Literal)this.FindControl("litPoints");
            litTotalPrice = (Literal)this.FindControl("litTotalPrice");
            litWeight = (Literal)this.FindControl("litWeight");
            lblPaymentType = (Literal)this.FindControl("lblPaymentType");
            lblModeName = (Literal)this.FindControl("lblModeName");
            litRemark = (Literal)this.FindControl("litRemark");
            litTotalBalance = (Literal)this.FindControl("litTotalBalance");
            litIsOrderRefund = (Literal)this.FindControl("litIsOrderRefund");
            litRefundOrderRemark = (Literal)this.FindControl("litRefundOrderRemark");
            refundPanel = (Panel)this.FindControl("refundPanel");
            litGiftAmount = (Literal)this.FindControl("litGiftAmount");
            litlPaymentPrice = (Literal)this.FindControl("litlPaymentPrice");
            litlShipPrice = (Literal)this.FindControl("litlShipPrice");
            litlFreightActivity = (Literal)this.FindControl("litlFreightActivity");
            litlPayChargeActivity = (Literal)this.FindControl("litlPayChargeActivity");
            litlOptionActivity = (Literal)this.FindControl("litlOptionActivity");
            litDiscountActivity = (Literal)this.FindControl("litDiscountActivity");

            lblPurchaser = (Literal)this.FindControl("lblPurchaser");
            litPurchaserEmailAddress = (Literal)this.FindControl("litPurchaserEmailAddress");
            lblPurchaserRegion = (Literal)this.FindControl("lblPurchaserRegion");
            lblPurchaserAddress = (Literal)this.FindControl("lblPurchaserAddress");
            lblPurchaserPhone = (Literal)this.FindControl("lblPurchaserPhone");
            lblPurchaserTellPhone = (Literal)this.FindControl("lblPurchaserTellPhone");
            // Subscribed before LoadOrderData runs, so the handler fires when BindOrderItems calls
            // grdOrderGift.DataBind.
            grdOrderGift.DataBound += new EventHandler(grdOrderGift_DataBound);
            litCoupon = (Literal)this.FindControl("litCoupon");
            
            if (!Page.IsPostBack)
            {
                LoadOrderData();
            }
        }

        private void LoadOrderData()
        {
            // One lookup serves every binder. When it returns null, nothing is bound and all
            // controls keep their template content.
            Lanvoza.SalesManagement.Components.OrderInfo order = Orders.GetOrderInfo(this.orderId);


            if (order != null)
            {
                this.BindOrderItems(order);
                this.BindShippingAddress(order);
                this.BindPromte(order);
                // Only the purchaser binder needs more than the order: it does its own member
                // lookup from the order's UserId.
                this.BindPurchaserInfo(order.UserId);

            }
        }

        /// <summary>
        /// Binds the line items, gifts and order options to their lists. The gift DataBind triggers
        /// grdOrderGift_DataBound.
        /// </summary>
        private void BindOrderItems(Lanvoza.SalesManagement.Components.OrderInfo order)
        {
            this.dlstOrderItems.DataSource = order.LineItems;
            this.dlstOrderItems.DataBind();


            this.grdOrderGift.DataSource = order.Gifts;
            this.grdOrderGift.DataBind();

            this.grdOrderOption.DataSource = order.OrderOptions;
            this.grdOrderOption.DataBind();

        }

        /// <summary>
        /// Besides the address, this sets the four status labels, the total, id and date, and the
        /// payment and delivery details. The ship number and remark are written only when
        /// non-empty, so otherwise the template text stays.
        /// </summary>
        private void BindShippingAddress(Lanvoza.SalesManagement.Components.OrderInfo order)
        {
            this.lblOrderActivityStatus.StatusCode = order.ActivityStatus;
            this.lblOrderPaymentStatus.StatusCode = order.PaymentStatus;
            this.lblOrderShippingStatus.StatusCode = order.ShippingStatus;
            this.lblOrderRefundStatus.StatusCode = order.RefundStatus;
            // The same GetTotal value appears again as litTotalPrice in BindPromte, but there it
            // goes through ScaleMoney and FormatMoney.
            this.litOrderPrice.Money = Convert.ToDecimal(order.GetTotal());
            this.litOrderId.Text = order.OrderId;
            this.litDateTime.Time = order.OrderDate;

            this.lblShipTo.Text = order.ShipTo;
            this.lblRegion.Text = order.ShippingRegion;

            this.lblAddress.Text = order.Address;
            this.lblZipcode.Text = order.ZipCode;
            this.lblTellPhone.Text = order.TelPhone;
            this.lblPhone.Text = order.CellPhone;
            this.litEmailAddress.Text = order.EmailAddress;

            if (!String.IsNullOrEmpty(order.ShipOrderNumber))
            {
                this.litShipOrderNumber.Text = order.ShipOrderNumber;
            }

            // Adjusted pay charge and freight are shown here with FormatMoneyForAdmin, and again
            // in BindPromte through ScaleMoney and FormatMoney.
            decimal adjustedPayCharge = order.AdjustedPayCharge;
            decimal adjustedFreight = order.AdjustedFreight;

            this.lblPaymentType.Text = order.PaymentType;
            this.litlPaymentPrice.Text = Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin(adjustedPayCharge);




            this.lblModeName.Text = order.ModeName;
            this.litlShipPrice.Text = Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin(adjustedFreight);
            if (!String.IsNullOrEmpty(order.Remark))
            {
                this.litRemark.Text = order.Remark;
            }
        }

        private void BindPromte(Lanvoza.SalesManagement.Components.OrderInfo order)
        {
            // Money values in this method all pass through ScaleMoney before FormatMoney. Points
            // and weight are the exceptions, written with culture-specific ToString.
            this.litAmount.Text = Sales.FormatMoney(Sales.ScaleMoney(order.GetGoodsAmount()));
            this.litGiftAmount.Text = Sales.FormatMoney(Sales.ScaleMoney(order.GetGiftAmount()));

            // A discount line appears only when four things hold: a name, a positive amount, a
            // positive value, and a DiscountValueType that is a declared member of the enum. Any
            // other case shows a zero discount.
            if (!String.IsNullOrEmpty(order.DiscountName) && order.DiscountAmount > 0M && order.DiscountValue > 0M && Enum.IsDefined(typeof(Lanvoza.Promotions.Components.DiscountValueType), order.DiscountValueType))
            {
                this.litDiscountActivity.Text = order.DiscountName;
                // For the Money type, the value is the amount taken off. Otherwise the value is
                // read on a ten-point scale: goods of 200 with value 8 give 200 * (10 - 8) / 10 =
                // 40, shown with a leading minus.
                if (order.DiscountValueType == Lanvoza.Promotions.Components.DiscountValueType.Money)
                    this.litDiscountValue.Text = "-" + Sales.FormatMoney(Sales.ScaleMoney(order.DiscountValue));
                else
                    this.litDiscountValue.Text = "-" + Sales.FormatMoney(Sales.ScaleMoney(((order.GetGoodsAmount()) * (10 - order.DiscountValue) / 10)));
            }
            else
            {
                this.litDiscountValue.Text = Sales.FormatMoney(0M);
            }

            this.litFreight.Text = Sales.FormatMoney(Sales.ScaleMoney(order.AdjustedFreight));
            this.litPayCharge.Text = Sales.FormatMoney(Sales.ScaleMoney(order.AdjustedPayCharge));
            this.litOptionPrice.Text = Sales.FormatMoney(Sales.ScaleMoney(order.GetOptionPrice()));
            // When an activity name is set, each true flag appends "[name]" to the matching
            // literal's existing text. EightFree marks freight, ProcedureFeeFree the pay charge
            // and OrderOptionFree the options.
            if (!String.IsNullOrEmpty(order.ActivityName))
            {
                if (order.EightFree)
                {
                    this.litlFreightActivity.Text += "[" + order.ActivityName + "]";
                }
                if (order.ProcedureFeeFree)
                {
                    this.litlPayChargeActivity.Text += "[" + order.ActivityName + "]";
                }
                if (order.OrderOptionFree)
                {
                    this.litlOptionActivity.Text += "[" + order.ActivityName + "]";
                }
            }
            // litCoupon carries the bracketed coupon name before the negative amount when a name
            // exists. litCouponValue below always gets just the negative amount, even when
            // CouponValue is zero.
            if (!String.IsNullOrEmpty(order.CouponName))
            {
                this.litCoupon.Text = "[" + order.CouponName + "]-" + Sales.FormatMoney(Sales.ScaleMoney(order.CouponValue));
            }
            else
            {
                this.litCoupon.Text = "-" + Sales.FormatMoney(Sales.ScaleMoney(order.CouponValue));
            }
            this.litCouponValue.Text = "-" + Sales.FormatMoney(Sales.ScaleMoney(order.CouponValue));
            this.litDiscount.Text = Sales.FormatMoney(Sales.ScaleMoney(order.AdjustedDiscount));
            // Points use the invariant culture. Weight uses InstalledUICulture, so its decimal
            // separator follows the server's installed UI language.
            this.litPoints.Text = order.TotalPoints.ToString(CultureInfo.InvariantCulture);
            this.litTotalPrice.Text = Sales.FormatMoney(Sales.ScaleMoney(order.GetTotal()));
            this.litWeight.Text = order.Weight.ToString(CultureInfo.InstalledUICulture);
            
        }




        /// <summary>
        /// Shows the buyer's name as Username alone, or as Username[RealName] when RealName is
        /// non-empty, followed by email, address and phones from the same record.
        /// </summary>
        private void BindPurchaserInfo(int userId)
        {
            User member = Users.GetUser(userId, false);
            if (string.IsNullOrEmpty(member.RealName))
            {
                this.lblPurchaser.Text = member.Username;
            }
            else
            {
                this.lblPurchaser.Text = member.Username + "[" + member.RealName + "]";
            }
            this.litPurchaserEmailAddress.Text = member.Email;
            // The region appears only when the member has a region id and Sales.GetRegion finds
            // it. Otherwise the label keeps its template text.
            if (member.RegionId.HasValue)
            {
                Lanvoza.SalesManagement.Components.RegionInfo regionInfo = Sales.GetRegion(member.RegionId.Value);
                if (regionInfo != null)
                {
                    this.lblPurchaserRegion.Text = regionInfo.RegionName;
                }
            }
            this.lblPurchaserAddress.Text = member.Address;
            this.lblPurchaserPhone.Text = member.CellPhone;
            this.lblPurchaserTellPhone.Text = member.TelPhone;
        }

        /// <summary>
        /// Runs after each DataBind of the gift grid and walks the rows in order. Each row's data
        /// key is cast to int, so the grid's DataKeyNames must yield int values.
        /// </summary>
        private void grdOrderGift_DataBound(object sender, EventArgs e)
        {
            string orderId = Page.Request.QueryString["orderId"].ToString();
            Lanvoza.SalesManagement.Components.Orders.GetOrderInfo(orderId);
            for (int i = 0; i < this.grdOrderGift.Rows.Count; i++)
            {
                GridViewRow row = this.grdOrderGift.Rows[i];
                Lanvoza.Promotions.Components.Promotion.GetGiftDetails((int)this.grdOrderGift.DataKeys[i].Value);
            }
        }




    }
}
