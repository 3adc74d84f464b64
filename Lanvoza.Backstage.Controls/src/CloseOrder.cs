/*
 * Shows an order with its shipping address, payment type and mode, and lets an admin close it with
 * a reason. On the first load BindOrderItems binds the line items and BindShippingAddress fills
 * the header and address labels, each fetching the order by the OrderId query string.
 * btnCloseOrder_Click fetches the order again and checks that its current status allows
 * SELLER_CLOSE. It then takes the reason from the drop-down or, failing that, the text box, and
 * calls OrderManager.CloseOrder with the signed-in user's id and name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheckAttribute(Resource.OrderCreate)] 
    public class CloseOrder : AdminTemplatedWebControl
    {
        private DataList dlstOrderItems;

        private OrderStatusLabel lblOrderStatus;
        private Literal litOrderId;
        private FormatedMoneyLabelForAdmin litOrderPrice;
        private FormatedTimeLabel litDateTime;
        /// <summary>
        /// Shipping and payment labels, all filled by BindShippingAddress.
        /// </summary>
        private Label lblShipTo;
        private Label lblRegion;
        private Label lblAddress;
        private Label lblZipcode;
        private Label lblTellPhone;
        private Label lblPhone;
        private Label lblPaymentType;
        private Label lblModeName;

        /// <summary>
        /// The reason inputs, where the drop-down's selected text takes priority over the text box.
        /// </summary>
        private CloseOrderReasonsDropDownList dropCloseOrder;
        private TextBox txtCloseOrder;
        private Button btnCloseOrder;


        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-CloseOrder.ascx";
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
            this.lblOrderStatus = (OrderStatusLabel)this.FindControl("lblOrderStatus");
            this.litOrderId = (Literal)this.FindControl("litOrderId");
            this.litOrderPrice = (FormatedMoneyLabelForAdmin)this.FindControl("litOrderPrice");
            this.litDateTime = (FormatedTimeLabel)this.FindControl("litDateTime");

            this.lblShipTo = (Label)this.FindControl("lblShipTo");
            this.lblRegion = (Label)this.FindControl("lblRegion");
            this.lblAddress = (Label)this.FindControl("lblAddress");
            this.lblZipcode = (Label)this.FindControl("lblZipcode");
            this.lblTellPhone = (Label)this.FindControl("lblTellPhone");
            this.lblPhone = (Label)this.FindControl("lblPhone");
            this.lblPaymentType = (Label)this.FindControl("lblPaymentType");
            this.lblModeName = (Label)this.FindControl("lblModeName");
            this.dropCloseOrder = (CloseOrderReasonsDropDownList)this.FindControl("dropCloseOrder");
            this.txtCloseOrder = (TextBox)this.FindControl("txtCloseOrder");
            this.btnCloseOrder = (Button)this.FindControl("btnCloseOrder");

            // Wired on every request, postbacks included, so the button's click event has a
            // handler.
            this.btnCloseOrder.Click += new EventHandler(this.btnCloseOrder_Click);

            if (!Page.IsPostBack)
            {
                // BindOrderItems skips a missing order without error, and BindShippingAddress then
                // throws ResourceNotFoundException for it.
                this.BindOrderItems();
                this.BindShippingAddress();
            }
        }


        private void btnCloseOrder_Click(object sender, EventArgs e)
        {
            OrderInfo current = Order.GetOrderInfo(this.OrderId);

            // Enum.Parse requires StatusCode to name an OrderStatus member. If the mapper does not
            // allow SELLER_CLOSE from that status, the handler returns before any reason is read.
            if (!StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), current.StatusCode), OrderActions.SELLER_CLOSE))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CloseOrder", "IDS_Massage_OrderStatus_Error"), false);
                return;
            }

            SystemServices.User user = HiContext.Current.User;
            string closeReason = string.Empty;


            // The drop-down text is used whenever it is non-empty. Only with an empty selection is
            // the text box read, so an empty choice plus a typed 'duplicate order' gives
            // 'duplicate order' as the reason, and two empty inputs stop with a message.
            if (string.IsNullOrEmpty(this.dropCloseOrder.SelectedItem.Text))
            {
                if (string.IsNullOrEmpty(this.txtCloseOrder.Text))
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CloseOrder", "IDS_Massage_CloseOrder_Null"), false);
                    return;
                }
                else
                {
                    closeReason = this.txtCloseOrder.Text;
                }
            }
            else 
            {
                closeReason = this.dropCloseOrder.SelectedItem.Text;
            }

            // The closing user comes from HiContext.Current.User, and the boolean result of
            // CloseOrder selects the message shown.
            if (OrderManager.CloseOrder(this.OrderId, user.UserId, user.Username, closeReason))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CloseOrder", "IDS_Massage_CloseOrder_Success"), true);
            }
            else 
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CloseOrder", "IDS_Massage_CloseOrder_Error"), false);
            }
            
        }

        /// <summary>
        /// 绑定商品列表
        /// </summary>
        private void BindOrderItems()
        {
           
           // This lookup is separate from the one in BindShippingAddress, so the order is fetched
           // twice on the first load.
           OrderInfo order=Order.GetOrderInfo(this.OrderId);
           if (order != null)
           {
               this.dlstOrderItems.DataSource = order.LineItems;
               this.dlstOrderItems.DataBind();
            
           }
        }

        /// <summary>
        /// Fills the status, price, id, date, address and payment labels from one fetch of the
        /// order. A missing order throws ResourceNotFoundException.
        /// </summary>
        private void BindShippingAddress()
        {
            OrderInfo order = Order.GetOrderInfo(this.OrderId);
            if (order == null)
            {
                throw new ResourceNotFoundException();
            }

            this.lblOrderStatus.StatusCode = order.StatusCode;
            // Rounded to two decimals through a string round trip, so 12.3449 is shown as 12.34.
            this.litOrderPrice.Money = Convert.ToDecimal(order.GetTotal().ToString("F2"));
            this.litOrderId.Text = order.OrderId;
            this.litDateTime.Time = order.OrderDate;
            this.lblShipTo.Text = order.ShipTo;
            this.lblRegion.Text = order.ShippingRegion;
            this.lblAddress.Text = order.Address;
            this.lblZipcode.Text = order.ZipCode;
            this.lblTellPhone.Text = order.TelPhone;
            // CellPhone goes into lblPhone, while TelPhone goes into lblTellPhone.
            this.lblPhone.Text = order.CellPhone;
            this.lblPaymentType.Text = order.PaymentType;

            this.lblModeName.Text = order.ModeName;
        }



        /// <summary>
        /// Read from the query string on every access. A missing OrderId throws
        /// ResourceNotFoundException.
        /// </summary>
        public string OrderId
        {
            get
            {
                if (Page.Request.QueryString["OrderId"] == null)
                {
                    throw new ResourceNotFoundException();
                }
                return Page.Request.QueryString["OrderId"].ToString();
            }
        }
    }
}
