/*
 * Shows one order, named by the "OrderId" query value, with its line items, shipping and payment
 * details. It lets an administrator change the order's freight, payment charge and discount. On
 * the first request LoadOrderData fetches the order and binds everything. The update button first
 * checks that the order's current status allows a seller price update. It then passes the three
 * amounts to OrderManager and reloads the order so the page shows the stored values.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;




namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheck(Resource.ManageLanvoZa)]
    public class EditOrder : AdminTemplatedWebControl
    {
        private DataList dlstOrderItems = null;
        private OrderStatusLabel orderStatus = null;
        private Literal litOrderId = null;
        private FormatedMoneyLabelForAdmin litOrderPrice = null;
        private FormatedTimeLabel litDateTime = null;
        private Label lblShipTo = null;
        private Label lblRegion = null;
        private Label lblAddress = null;
        private Label lblZipcode = null;
        private Label lblTellPhone = null;
        private Label lblPhone = null;
        private Label lblPaymentType = null;
        private Label lblModeName = null;
        private Label lblOrderPrice = null;
        private TextBox txtAdjustedFreight = null;
        private TextBox txtAdjustedPayCharge = null;
        private TextBox txtAdjustedDiscount = null;
        private Button btnUpdateOrderAmount = null;
        /// <summary>
        /// Static, so one value is shared by every instance of this class. It is added into the sum
        /// shown after a successful update.
        /// </summary>
        private static decimal orderAmount = 0;
        private HtmlGenericControl htmlAmount = null;
        /// <summary>
        /// Read from the query string on every access. A missing value throws
        /// ResourceNotFoundException rather than returning null.
        /// </summary>
        public string OrderId
        {
            get
            {
                if (this.Page.Request.QueryString["OrderId"] == null)
                {
                    throw new ResourceNotFoundException();
                }
                return this.Page.Request.QueryString["OrderId"].ToString();

            }
        }

        /// <summary>
        /// 引发Init事件
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-EditOrder.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 获取控件
        /// </summary>
        protected override void AttachChildControls()
        {
            dlstOrderItems = FindControl("dlstOrderItems") as DataList;
            orderStatus = this.FindControl("orderStatus") as OrderStatusLabel;
            litOrderId = this.FindControl("litOrderId") as Literal;
            litOrderPrice = this.FindControl("litOrderPrice") as FormatedMoneyLabelForAdmin;
            litDateTime = this.FindControl("litDateTime") as FormatedTimeLabel;
            lblShipTo = this.FindControl("lblShipTo") as Label;
            lblRegion = this.FindControl("lblRegion") as Label;
            lblAddress = this.FindControl("lblAddress") as Label;
            lblZipcode = this.FindControl("lblZipcode") as Label;
            lblTellPhone = this.FindControl("lblTellPhone") as Label;
            lblPhone = this.FindControl("lblPhone") as Label;
            lblPaymentType = this.FindControl("lblPaymentType") as Label;
            lblModeName = this.FindControl("lblModeName") as Label;
            lblOrderPrice = this.FindControl("lblOrderPrice") as Label;

            txtAdjustedFreight = this.FindControl("txtAdjustedFreight") as TextBox;
            txtAdjustedPayCharge = this.FindControl("txtAdjustedPayCharge") as TextBox;
            txtAdjustedDiscount = this.FindControl("txtAdjustedDiscount") as TextBox;
            btnUpdateOrderAmount = this.FindControl("btnUpdateOrderAmount") as Button;
            htmlAmount = (this.FindControl("htmlAmount") as HtmlGenericControl);
            this.btnUpdateOrderAmount.Click += new EventHandler(btnUpdateOrderAmount_Click);

            // Binding happens only on the first request. On postbacks the text boxes keep the
            // posted values that the update handler reads.
            if (!this.Page.IsPostBack)
            {
                LoadOrderData();

            }
        }

        /// <summary>
        /// 加载订单数据
        /// </summary>
        private void LoadOrderData()
        {
            OrderInfo order = Order.GetOrderInfo(OrderId);

            // An unknown order ID leaves every control unbound, with no message.
            if (order == null)
            {
                return;
            }
            else
            {
                BindOrderItems(order);
                BindShippingAddress(order);
            }
        }

        /// <summary>
        /// 更新价格
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnUpdateOrderAmount_Click(object sender, EventArgs e)
        {
            // The stored status string is parsed into OrderStatus, and Enum.Parse throws if it
            // names no member. The update goes ahead only when the mapper allows
            // SELLER_UPDATE_ORDER_COSTPRICE for that status.
            string currentOrderStatu = Order.GetCurrentOrderStatu(OrderId);
            if (!StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), currentOrderStatu), OrderActions.SELLER_UPDATE_ORDER_COSTPRICE))
            {
                ShowMsg((HttpContext.GetGlobalResourceObject("EditOrder", "IDS_Massage_OrderStatus_Error") as string), false);
                return;
            }
            // Freight, pay charge and discount are each read from the form through
            // Globals.SafeDecimal, with 0 as its second argument.
            decimal physicalFreight = Globals.SafeDecimal(txtAdjustedFreight.Text, 0);
            decimal payCharge = Globals.SafeDecimal(txtAdjustedPayCharge.Text, 0);
            decimal discount = Globals.SafeDecimal(txtAdjustedDiscount.Text, 0);
            // The update counts as successful when the call returns more than zero.
            bool Success = OrderManager.UpdateOrderAmountByOrderId(OrderId, physicalFreight, payCharge, discount) > 0;
            if (Success)
            {
                this.ShowMsg(HttpContext.GetGlobalResourceObject("EditOrder", "IDS_Massage_EditOrder_Success") as string, true);
                // LoadOrderData, called next, sets htmlAmount again from the reloaded order's
                // total whenever the order is found, replacing this sum.
                decimal sumMoney = orderAmount + physicalFreight + payCharge + discount;
                htmlAmount.InnerHtml = sumMoney.ToString("N2", CultureInfo.InvariantCulture);
                LoadOrderData();
            }
            else
            {
                ShowMsg(HttpContext.GetGlobalResourceObject("EditOrder", "IDS_Massage_EditOrder_Error") as string, false);
            }
        }

        /// <summary>
        /// 绑定订单项
        /// </summary>
        private void BindOrderItems(OrderInfo order)
        {
            dlstOrderItems.DataSource = order.LineItems;
            dlstOrderItems.DataBind();
        }

        /// <summary>
        /// 绑定价格相关数据
        /// </summary>
        private void BindShippingAddress(OrderInfo order)
        {
            decimal totalPrice = order.GetTotal();
            
            this.orderStatus.StatusCode = order.StatusCode;
            
            // The total is rounded to two places by a string round trip in the current culture:
            // 19.999 becomes "20.00" and then 20.00.
            this.litOrderPrice.Money = Convert.ToDecimal(totalPrice.ToString("F2"));
            this.litOrderId.Text = order.OrderId;
            this.litDateTime.Time = order.OrderDate;
            // Shows the total with the three adjustments taken out: a total of 120, discount 10,
            // freight 8 and pay charge 2 gives 100. The difference is not formatted, so all its
            // decimal places appear.
            this.lblOrderPrice.Text = Convert.ToString(totalPrice - order.AdjustedDiscount - order.AdjustedFreight - order.AdjustedPayCharge);
            this.lblShipTo.Text = order.ShipTo;
            this.lblRegion.Text = order.ShippingRegion;
            this.lblAddress.Text = order.Address;
            this.lblZipcode.Text = order.ZipCode;
            this.lblTellPhone.Text = order.TelPhone;
            this.lblPhone.Text = order.CellPhone;
            this.lblPaymentType.Text = order.PaymentType;
            this.lblModeName.Text = order.ModeName;

            // Adjustments are written with "N2" in the invariant culture, so 1234.5 shows as
            // "1,234.50". This text is what Globals.SafeDecimal receives on update.
            txtAdjustedFreight.Text = order.AdjustedFreight.ToString("N2", System.Globalization.CultureInfo.InvariantCulture);
            txtAdjustedPayCharge.Text = order.AdjustedPayCharge.ToString("N2", System.Globalization.CultureInfo.InvariantCulture);
            txtAdjustedDiscount.Text = order.AdjustedDiscount.ToString("N2", System.Globalization.CultureInfo.InvariantCulture);
            this.htmlAmount.InnerHtml = totalPrice.ToString("N2", System.Globalization.CultureInfo.InvariantCulture);
    
        }
    }
}
