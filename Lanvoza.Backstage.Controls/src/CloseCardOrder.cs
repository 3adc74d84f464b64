/*
 * Shows an order's summary and line items and lets an admin close the order, with a reason taken
 * from a drop-down or a text box. btnCloseOrder_Click reloads the order and checks that its status
 * allows SELLER_CLOSE. It then chooses the reason and passes it, with the current user's id and
 * name, to OrderManager.CloseOrder. The outcome is reported through ShowMsg, and the order id is
 * read from the OrderId query string on every access.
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
    public class CloseCardOrder : AdminTemplatedWebControl
    {
        private DataList dlstOrderItems;

        private OrderStatusLabel lblOrderStatus;
        private Literal litOrderId;
        private FormatedMoneyLabelForAdmin litOrderPrice;
        private FormatedTimeLabel litDateTime;

        private CloseOrderReasonsDropDownList dropCloseOrder;
        private TextBox txtCloseOrder;
        private Button btnCloseOrder;


        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-CloseCardOrder.ascx";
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
            this.dropCloseOrder = (CloseOrderReasonsDropDownList)this.FindControl("dropCloseOrder");
            this.txtCloseOrder = (TextBox)this.FindControl("txtCloseOrder");
            this.btnCloseOrder = (Button)this.FindControl("btnCloseOrder");

            // The click handler is wired on every request so that the button's postback reaches
            // it.
            this.btnCloseOrder.Click += new EventHandler(this.btnCloseOrder_Click);

            if (!Page.IsPostBack)
            {
                // BindOrderItems fetches the order on its own and skips binding when it is null,
                // so a missing order surfaces as the exception below.
                this.BindOrderItems();
                OrderInfo order = Order.GetOrderInfo(this.OrderId);
                if (order == null)
                {
                    throw new ResourceNotFoundException();
                }
                this.lblOrderStatus.StatusCode = order.StatusCode;
                // Rounded to two decimals through a string, so 12.3449 shows as 12.34.
                this.litOrderPrice.Money = Convert.ToDecimal(order.GetTotal().ToString("F2"));
                this.litOrderId.Text = order.OrderId;
                this.litDateTime.Time = order.OrderDate;
            }
        }


        /// <summary>
        /// Handles the close request, and every path that reaches the end of a check reports
        /// through ShowMsg.
        /// </summary>
        private void btnCloseOrder_Click(object sender, EventArgs e)
        {
            OrderInfo current = Order.GetOrderInfo(this.OrderId);

            // StatusCode must be the name of an OrderStatus member or Enum.Parse throws. The
            // mapper then decides whether SELLER_CLOSE is allowed from that status, and a refusal
            // returns before any reason is read.
            if (!StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), current.StatusCode), OrderActions.SELLER_CLOSE))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CloseOrder", "IDS_Massage_OrderStatus_Error"), false);
                return;
            }

            SystemServices.User user = HiContext.Current.User;
            string closeReason = string.Empty;

            // A non-empty drop-down choice wins over the text box, and the typed reason is used
            // only when the selected item's text is empty. If both are empty, the method stops
            // with a message.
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

            // The closing user is HiContext.Current.User, and CloseOrder's boolean result picks
            // the success or the error message.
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
           
           // The order is looked up here independently of AttachChildControls, so it is fetched
           // twice on the first load.
           OrderInfo order=Order.GetOrderInfo(this.OrderId);
           if (order != null)
           {
               this.dlstOrderItems.DataSource = order.LineItems;
               this.dlstOrderItems.DataBind();
            
           }
        }

        /// <summary>
        /// Read again on every access. A missing OrderId throws ResourceNotFoundException.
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
