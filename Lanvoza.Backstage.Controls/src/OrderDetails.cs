/*
 * Shows one order, read-only, identified by the "orderId" query string parameter.
 * AttachChildControls resolves the skin's controls into fields. On the first load, LoadOrderData
 * fetches the order once and hands the same OrderInfo to three binders. These fill the item, gift,
 * option, status-change and action-history lists, the header with shipping and payment text, and
 * the price breakdown. If no order is found, nothing is bound and the controls keep whatever the
 * skin gives them.
 */
using System;
using System.Web;
using Lanvoza.Web.Controls;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheck(Resource.OrderManage)]
    public class OrderDetails : AdminTemplatedWebControl
    {

        #region 变量
        DataList dlstOrderItems;
        GridView grdOrderGift, grdOrderStatusChanges, grdOrderActionHistorys, grdOrderOption;
        OrderStatusLabel orderStatus;
        Literal litOrderId;
        FormatedMoneyLabelForAdmin litOrderPrice;
        FormatedTimeLabel litDateTime;
        Literal lblShipTo, lblRegion, lblAddress, lblZipcode, lblTellPhone, lblPhone, litEmailAddress,litCoupon,
            litAmount, litDiscountValue, litFreight, litPayCharge, litOptionPrice, litCouponValue, litDiscount, litTotalPrice, lblPaymentType, lblModeName, litRemark;
        /// <summary>
        /// Read from the query string on every request; it is null when the parameter is absent.
        /// </summary>
        private string orderId;
        #endregion

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-OrderDetails.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            orderId = this.Page.Request.QueryString["orderId"];
            orderStatus = (OrderStatusLabel)this.FindControl("orderStatus");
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

            litAmount = (Literal)this.FindControl("litAmount");
            litDiscountValue = (Literal)this.FindControl("litDiscountValue");
            litFreight = (Literal)this.FindControl("litFreight");
            litPayCharge = (Literal)this.FindControl("litPayCharge");
            litOptionPrice = (Literal)this.FindControl("litOptionPrice");
            litCouponValue = (Literal)this.FindControl("litCouponValue");
            litDiscount = (Literal)this.FindControl("litDiscount");
            litTotalPrice = (Literal)this.FindControl("litTotalPrice");

            lblPaymentType = (Literal)this.FindControl("lblPaymentType");
            lblModeName = (Literal)this.FindControl("lblModeName");
            litRemark = (Literal)this.FindControl("litRemark");
 	        litCoupon = (Literal)this.FindControl("litCoupon");
            // Only the first load binds, so postbacks do not fetch the order again.
            if (!Page.IsPostBack)
            {
                LoadOrderData();
            }
        }

        #region 绑定数据

        private void LoadOrderData()
        {
            // A null result skips all three binders, leaving every literal and list unfilled.
            OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(this.orderId);
            if (order != null)
            {
                this.BindOrderItems(order);
                this.BindShippingAddress(order);
                this.BindPromte(order);
            }
        }

        private void BindOrderItems(OrderInfo order)
        {
            this.dlstOrderItems.DataSource = order.LineItems;
            this.dlstOrderItems.DataBind();

            this.grdOrderGift.DataSource = order.Gifts;
            this.grdOrderGift.DataBind();

            this.grdOrderOption.DataSource = order.OrderOptions;
            this.grdOrderOption.DataBind();

            // Status changes and action history are fetched by separate Order calls using
            // order.OrderId, not read from the OrderInfo.
            this.grdOrderStatusChanges.DataSource = Lanvoza.Common.Order.GetOrderStatusChanges(order.OrderId);
            this.grdOrderStatusChanges.DataBind();

            this.grdOrderActionHistorys.DataSource = Lanvoza.Common.Order.GetOrderActionHistorys(order.OrderId);
            this.grdOrderActionHistorys.DataBind();
        }

        private void BindShippingAddress(OrderInfo order)
        {
            orderStatus.StatusCode = order.StatusCode;
            // The header total takes GetTotal converted to decimal, while litTotalPrice in the
            // breakdown formats the same GetTotal through ScaleMoney.
            this.litOrderPrice.Money = Convert.ToDecimal(order.GetTotal());
            this.litOrderId.Text = order.OrderId;
            this.litDateTime.Time = order.OrderDate;
            // Address, contact and remark fields are HTML-encoded before going into the Literals.
            this.lblShipTo.Text = HttpUtility.HtmlEncode(order.ShipTo);
            this.lblRegion.Text = HttpUtility.HtmlEncode(order.ShippingRegion);
            this.lblAddress.Text = HttpUtility.HtmlEncode(order.Address);
            this.lblZipcode.Text = HttpUtility.HtmlEncode(order.ZipCode);
            this.lblTellPhone.Text = HttpUtility.HtmlEncode(order.TelPhone);
            this.lblPhone.Text = HttpUtility.HtmlEncode(order.CellPhone);
            this.litEmailAddress.Text = HttpUtility.HtmlEncode(order.EmailAddress);
            decimal payAmount = order.AdjustedPayCharge;
            decimal modeAmount = order.AdjustedFreight;
            // Payment and shipping show the name with the adjusted charge in parentheses. For
            // example, a charge of 5 gives the name followed by "(", FormatMoneyForAdmin's text
            // for 5, and ")".
            this.lblPaymentType.Text = order.PaymentType + "(" + Formatter.FormatMoneyForAdmin(payAmount) + ")";
            this.lblModeName.Text = order.ModeName + "(" + Formatter.FormatMoneyForAdmin(modeAmount) + ")";
            this.litRemark.Text = HttpUtility.HtmlEncode(order.Remark);
        }

        private void BindPromte(OrderInfo order)
        {
            // Every figure in the breakdown passes through CurrencyManager.ScaleMoney and then
            // Formatter.FormatMoney.
            litAmount.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetAmount()));
            // The discount line is written only when a name exists, both DiscountAmount and
            // DiscountValue are positive, and DiscountValueType is a defined enum value; otherwise
            // litDiscountValue keeps the skin's content.
            if (!string.IsNullOrEmpty(order.DiscountName) && order.DiscountAmount > 0 && order.DiscountValue > 0 && Enum.IsDefined(typeof(DiscountValueType), order.DiscountValueType))
            {
                if (order.DiscountValueType == DiscountValueType.Money)
                {
                    // For the Money type, DiscountValue is shown directly as the amount taken off.
                    litDiscountValue.Text = order.DiscountName + "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.DiscountValue));
                }
                else
                {
                    // For the other type, DiscountValue acts as a rate out of 10. With an amount
                    // of 200 and a value of 8, the code computes 200 × (10 − 8) / 10 = 40 and
                    // shows that as the saving.
                    litDiscountValue.Text = order.DiscountName + "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetAmount() * (10 - order.DiscountValue) / 10));
                }
            }
            litFreight.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedFreight));
            litPayCharge.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedPayCharge));
            litOptionPrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.OptionPrice));
            // With an activity name, each set free flag appends "[ActivityName]" to its figure.
            // The figures are already written above, so the tag follows the amount.
            if (!string.IsNullOrEmpty(order.ActivityName))
            {
                //包邮
                if (order.EightFree)
                {
                    litFreight.Text += "["+order.ActivityName+"]";
                }
                if (order.ProcedureFeeFree)
                {
                    litPayCharge.Text += "[" + order.ActivityName + "]";
                }
                if (order.OrderOptionFree)
                {
                    litOptionPrice.Text += "[" + order.ActivityName + "]";
                }
            }

            // The coupon name line appears only when CouponName is non-empty.
            if (!string.IsNullOrEmpty(order.CouponName))
            {
                litCoupon.Text = order.CouponName + "："+Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.CouponValue));
            }
            // litCouponValue is written even without a coupon and always carries a leading minus
            // sign.
            litCouponValue.Text = "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.CouponValue));
            litDiscount.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedDiscount));
            litTotalPrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetTotal()));
        }

        #endregion
    }
}
