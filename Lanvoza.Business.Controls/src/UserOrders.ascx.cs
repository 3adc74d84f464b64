/*
 * Shows the signed-in user's order history in a skin template, with a search form, a summary line
 * and paging. AttachChildControls finds the skin's controls by id and wires the search button,
 * list and pager events. On first load it also fills the summary line and binds the first page.
 * Searching, changing page and a successful refund cancel all rebind through BindOrders, which
 * builds an OrdersQuery from the current form values and the pager index. As each row binds, it
 * gets detail and cancel links chosen by order type, and its status switches on the matching
 * action links.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Validator;


namespace Lanvoza.Business.Controls
{
    public class UserOrders : UserTemplatedWebControl
    {
        #region fields
        private Common_OrderManage_OrderTime1 calendarStartDate;
        private Common_OrderManage_OrderTime2 calendarEndDate;
        private Common_OrderManage_OrderNumber txtOrderId;
        private Common_OrderManage_OrderState dropOrderStatus;
        private IButton lbtnSearch;

        private Common_OrderManage_OrderInfo litOrderTotal;

        private Common_OrderManage_OrderList listOrders;
        private CurrentPage currentPage;
        private ASPNET.WebControls.Pager pager;
        #endregion

        #region ctors

        /// <summary>
        /// Uses the skin path in SkinName, or "User/Skin-UserOrders.ascx" when none is set; the
        /// path is assigned before base.OnInit is called.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-UserOrders.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }
        #endregion

        protected override void AttachChildControls()
        {
            // Each id must match a control in the skin. A control of another type makes the cast
            // throw InvalidCastException, and a missing one leaves null, which then fails at the
            // event wiring below.
            calendarStartDate = (Common_OrderManage_OrderTime1)FindControl("calendar_Common_OrderManage_OrderTime1");
            calendarEndDate = (Common_OrderManage_OrderTime2)FindControl("calendar_Common_OrderManage_OrderTime2");
            txtOrderId = (Common_OrderManage_OrderNumber)FindControl("txt_Common_OrderManage_OrderNumber");
            dropOrderStatus = (Common_OrderManage_OrderState)FindControl("drop_Common_OrderManage_OrderState");
            lbtnSearch = ButtonManager.Create(FindControl("btn_Common_OrderManage_QueryButton"));

            litOrderTotal = (Common_OrderManage_OrderInfo)FindControl("lit_Common_OrderManage_OrderInfo");

            listOrders = (Common_OrderManage_OrderList)FindControl("list_Common_OrderManage_OrderList");
            currentPage = (CurrentPage)FindControl("currentPage");
            pager = (ASPNET.WebControls.Pager)FindControl("pager");

            Lanvoza.Web.Controls.PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("UserOrders", "IDS_PageTitle"), HiContext.Current.Context);
            // Handlers are attached on every request, post-backs included, because the button,
            // list and pager events are raised on post-back.
            this.lbtnSearch.Click += new System.EventHandler(this.lbtnSearch_Click);
            this.listOrders.ItemDataBound += new Common_OrderManage_OrderList.DataBindEventHandler(this.listOrders_ItemDataBound);
            this.listOrders.ItemCommand += new Common_OrderManage_OrderList.CommandEventHandler(this.listOrders_ItemCommand);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            // The summary and the list are filled only on first load; after that the list is
            // rebound only through the handlers.
            if (!Page.IsPostBack)
            {
                int totalNum = UserControlPanel.GetUserOrderCount(HiContext.Current.User.UserId);
                decimal totalCost = UserControlPanel.GetUserOrderTotalAmount(HiContext.Current.User.UserId);
                // The arguments fill the resource format in order: current time, order count, then
                // the total amount as N2 in invariant culture, so 1234.5 becomes "1,234.50".
                this.litOrderTotal.Text = string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("UserOrders", "IDS_FromField_litOrderTotal"), (DateTime.Now), totalNum, totalCost.ToString("N2", CultureInfo.InvariantCulture));
                this.BindOrders();
            }
        }

        private void listOrders_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Header, footer and separator rows carry no order and are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {

                // The order id used in every link comes from the row's data key, not from a
                // displayed field.
                string orderId = this.listOrders.DataKeys[e.Item.ItemIndex].ToString();

                HyperLink hlinkOrderDetails = (HyperLink)e.Item.FindControl("hlinkOrderDetails");
                HyperLink hlinkCancel = (HyperLink)e.Item.FindControl("hlinkCancel");
                HyperLink hlinkConfirmGoods = (HyperLink)e.Item.FindControl("hlinkConfirmGoods");
                HyperLink hlinkPay = (HyperLink)e.Item.FindControl("hlinkPay");
                HyperLink hlinkRefund = (HyperLink)e.Item.FindControl("hlinkRefund");
                LinkButton btnCancelRefund = (LinkButton)e.Item.FindControl("btnCancelRefund");

                Label lblType = (Label)e.Item.FindControl("lblOrderType");
                // The order type is read back from the label's text, with 0 passed to SafeInt as
                // the default.
                int ordertype = Globals.SafeInt(lblType.Text, 0);

                // Electronic card orders use the card detail and card cancel routes; every other
                // type uses the ordinary order routes.
                if (ordertype == (int)OrderType.ElectronicCard)
                {
                    hlinkOrderDetails.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_CardOrderDetails", new object[] { orderId });

                    hlinkCancel.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_CancelCardOrder", new object[] { orderId });

                
                }
                else
                {                    
                    hlinkOrderDetails.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_OrderDetails", new object[] { orderId });
                    hlinkCancel.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_CancelOrder", new object[] { orderId });
                }
                OrderStatusLabel lblOrderStatus = (OrderStatusLabel)e.Item.FindControl("lblOrderStatus");

                // Links are only ever switched on here, never off, so a link that is not enabled
                // keeps whatever visibility the skin gives it. Status codes are compared with enum
                // names: for example, WAIT_BUYER_PAY enables cancel and pay, while
                // WAIT_BUYER_CONFIRM_GOODS enables confirm and refund.
                if (lblOrderStatus.StatusCode == OrderStatus.BUYER_REFUND.ToString())
                {
                    btnCancelRefund.Visible = true;
                }
                else if (lblOrderStatus.StatusCode == OrderStatus.PREPARE_GOODS.ToString())
                {
                    hlinkRefund.Visible = true;
                }
                else if (lblOrderStatus.StatusCode == OrderStatus.WAIT_BUYER_CONFIRM_GOODS.ToString())
                {
                    hlinkConfirmGoods.Visible = true;
                    hlinkRefund.Visible = true;
                }
                else if (lblOrderStatus.StatusCode == OrderStatus.WAIT_BUYER_PAY.ToString())
                {
                    hlinkCancel.Visible = true;
                    hlinkPay.Visible = true;
                }
                else if (lblOrderStatus.StatusCode == OrderStatus.WAIT_SELLER_CONFIRM_TRADE.ToString())
                {
                    hlinkCancel.Visible = true;
                }
                else if (lblOrderStatus.StatusCode == OrderStatus.WAIT_SELLER_SEND_GOODS.ToString())
                {
                    hlinkRefund.Visible = true;
                }


            }
        }

        private void listOrders_ItemCommand(object sender, DataListCommandEventArgs e)
        {
            // "Sort" commands are ignored; any other command reads the row's order id from
            // DataKeys.
            if (e.CommandName != "Sort")
            {
                string orderId = this.listOrders.DataKeys[e.Item.ItemIndex].ToString();

                // The status is read fresh for the order rather than taken from the row.
                // Enum.Parse throws if that string is not an OrderStatus name.
                string orderStatusString = Order.GetCurrentOrderStatu(orderId);
                // Only the "CanelRefund" command acts, and only when the mapper allows the buyer
                // cancel-refund action for the current status. The list is rebound only when the
                // cancel call returns true.
                if (e.CommandName == "CanelRefund" && StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), orderStatusString), OrderActions.BUYER_CANCEL_REFUND))
                {
                    if (UserControlPanel.CanelRefundOrders(this.listOrders.DataKeys[e.Item.ItemIndex].ToString()))
                    {
                        this.BindOrders();
                    }
                }
            }
        }

        /// <summary>
        /// Rebinds using the pager's new index, which BindOrders copies into the query.
        /// </summary>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindOrders();
        }

        /// <summary>
        /// Rebinds with the current filter fields. The pager index is not reset here, so a search
        /// runs at whatever page the pager is on.
        /// </summary>
        private void lbtnSearch_Click(object sender, EventArgs e)
        {
            this.BindOrders();
        }

        private void BindOrders()
        {
            OrdersQuery query = new OrdersQuery();
            query.OrderId = this.txtOrderId.Text.Trim();
            query.StartDate = this.calendarStartDate.SelectedDate;
            query.EndDate = this.calendarEndDate.SelectedDate;
            query.OrderStatus = this.dropOrderStatus.SelectedValue;
            // Page size flows from the query's default into the pager, while the page index flows
            // the other way, from the pager into the query.
            this.pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = this.pager.PageIndex;
            int totalRecords = 0;
            DataTable userOrders = UserControlPanel.GetUserOrder(HiContext.Current.User.UserId, query, out totalRecords);
            this.listOrders.DataSource = userOrders;
            this.listOrders.DataBind();
            // TotalRecords must be set on the pager before CalculateTotalPages runs. The
            // CurrentPage display then mirrors the count, the page total and the page index.
            this.pager.TotalRecords = this.currentPage.TotalRecords = totalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
        }
    }
}
