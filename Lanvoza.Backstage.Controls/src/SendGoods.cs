/*
 * Shows an order's items and shipping details and lets an admin mark the order as shipped with a
 * tracking number. The order id comes from the OrderId query value. On the first load, the items
 * and address are bound from Order.GetOrderInfo. When the send button is clicked, the current
 * status is checked against the SELLER_SENDGOODS action before OrderManager.SendGoods is called
 * for the current user. Results are reported through ShowMsg, not by a redirect.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// Ties access to this control to the ShippingGoodsStatus privilege resource.
    /// </summary>
    [PrivilegeCheck(Resource.ShippingGoodsStatus)]
    public class SendGoods : AdminTemplatedWebControl
    {
        private DataList dlstOrderItems;
        private OrderStatusLabel orderStatus;
        private Literal litOrderId;
        private FormatedMoneyLabelForAdmin litOrderPrice;
        private FormatedTimeLabel litDateTime;
        private Label lblShipTo;
        private Label lblRegion;
        private Label lblAddress;
        private Label lblZipcode;
        private Label lblTellPhone;
        private Label lblPhone;
        private ShippingModesRadioButtonList radioShippingMode;
        private TextBox lblShipOrderNumber;
        private Button btnSendGood;

        protected override void OnInit(EventArgs e)
        {
            if (null == this.SkinName)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-SendGoods.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstOrderItems = (DataList)this.FindControl("dlstOrderItems");

            this.orderStatus = (OrderStatusLabel)this.FindControl("orderStatus");
            this.litOrderId = (Literal)this.FindControl("litOrderId");
            this.litOrderPrice = (FormatedMoneyLabelForAdmin)this.FindControl("litOrderPrice");
            this.litDateTime = (FormatedTimeLabel)this.FindControl("litDateTime");
            this.lblShipTo = (Label)this.FindControl("lblShipTo");
            this.lblRegion = (Label)this.FindControl("lblRegion");
            this.lblAddress = (Label)this.FindControl("lblAddress");
            this.lblZipcode = (Label)this.FindControl("lblZipcode");
            this.lblTellPhone = (Label)this.FindControl("lblTellPhone");
            this.lblPhone = (Label)this.FindControl("lblPhone");
            this.radioShippingMode = (ShippingModesRadioButtonList)FindControl("radioShippingMode");
            this.lblShipOrderNumber = (TextBox)this.FindControl("lblShipOrderNumber");
            this.btnSendGood = (Button)this.FindControl("btnSendGood");
            this.btnSendGood.Click += new EventHandler(this.btnSendGood_Click);
            // BindOrderItems runs first and skips a missing order without error. For an unknown id
            // the item list therefore stays empty, and BindShippingAddress then throws
            // ResourceNotFoundException.
            if (!Page.IsPostBack)
            {
                BindOrderItems();
                BindShippingAddress();
            }
        }

        private void btnSendGood_Click(object sender, EventArgs e)
        {
            // The status is read again through GetCurrentOrderStatu at click time, so an order
            // that changed after the page loaded is checked against its current state.
            string statu = Lanvoza.Common.Order.GetCurrentOrderStatu(this.OrderId);
            // Enum.Parse converts the status string to OrderStatus by name or number, and throws
            // if it matches neither.
            if (!Lanvoza.Common.StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statu), OrderActions.SELLER_SENDGOODS))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("SendGoods", "IDS_Massage_OrderStatus_Error"), false);
                return;
            }
            User user = HiContext.Current.User;
            // SendGoods records the current admin's id and name along with the tracking number
            // typed in the textbox. A false result is shown as the error message.
            if (OrderManager.SendGoods(this.OrderId, user.UserId, user.Username, this.lblShipOrderNumber.Text))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("SendGoods", "IDS_Massage_SendGoods_Success"), true);

                return;
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("SendGoods", "IDS_Massage_SendGoods_Error"), false);
            }
        }

        private void BindOrderItems()
        {
            OrderInfo orderInfo = Lanvoza.Common.Order.GetOrderInfo(this.OrderId);
            if (orderInfo != null)
            {
                this.dlstOrderItems.DataSource = orderInfo.LineItems;
                this.dlstOrderItems.DataBind();

            }
        }

        private void BindShippingAddress()
        {
            OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(this.OrderId);
            if (null == order)
            {
                throw new ResourceNotFoundException();
            }

            this.orderStatus.StatusCode = order.StatusCode;
            // The total is formatted with two decimals and parsed back, which rounds it to two
            // places for display; for example, 12.3 becomes 12.30. Both steps use the current
            // culture, so the round trip matches.
            this.litOrderPrice.Money = Convert.ToDecimal((order.GetTotal().ToString("F2")));
            this.litOrderId.Text = order.OrderId;
            this.litDateTime.Time = order.OrderDate;
            this.lblShipTo.Text = order.ShipTo;
            this.lblRegion.Text = order.ShippingRegion;
            this.lblAddress.Text = order.Address;
            this.lblZipcode.Text = order.ZipCode;
            this.lblTellPhone.Text = order.TelPhone;
            this.lblPhone.Text = order.CellPhone;
            radioShippingMode.SelectedValue = order.ShippingModeId;
        }

        /// <summary>
        /// Throws ResourceNotFoundException when the query string has no OrderId, so every member
        /// that reads it fails early on a URL without one.
        /// </summary>
        public string OrderId
        {
            get
            {
                if (Page.Request.QueryString["OrderId"] == null)
                {
                    throw new ResourceNotFoundException();
                }
                return Page.Request.QueryString["OrderId"].ToString(); ;
            }
        }
    }
}
