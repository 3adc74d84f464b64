/*
 * Lists orders for the current agent's members, filtered by order number, date range and status,
 * with paging and a pay button on each row. AttachChildControls finds the skin controls and wires
 * the list, search and pager events. On first load it also fills the order summary line and binds
 * the first page. Search clicks, page changes and successful payments all rebind through
 * BindOrders, which rebuilds the query from the filter controls each time. Row binding sets the
 * detail link and the pay button; the item command pays on the member's behalf after checking the
 * order's stored status again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
    public class AgentMemberOrders : AgentTemplatedWebControl
    {
        private Common_OrderManage_OrderTime1 calendarStartDate;
        private Common_OrderManage_OrderTime2 calendarEndDate;
        private Common_OrderManage_OrderNumber txtOrderId;
        private Common_OrderManage_OrderState dropOrderStatus;
        private IButton lbtnSearch;
        private Common_OrderManage_OrderInfo litOrderTotal;

        private System.Web.UI.WebControls.DataList listOrders;

        private CurrentPage currentPage;
        private ASPNET.WebControls.Pager pager;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Agent/Skin-AgentMemberOrders.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.calendarStartDate = (Common_OrderManage_OrderTime1)this.FindControl("calendar_Common_OrderManage_OrderTime1");
            this.calendarEndDate = (Common_OrderManage_OrderTime2)this.FindControl("calendar_Common_OrderManage_OrderTime2");
            this.txtOrderId = (Common_OrderManage_OrderNumber)this.FindControl("txt_Common_OrderManage_OrderNumber");
            this.dropOrderStatus = (Common_OrderManage_OrderState)this.FindControl("drop_Common_OrderManage_OrderState");
            this.lbtnSearch = ButtonManager.Create(this.FindControl("btn_Common_OrderManage_QueryButton"));
            this.litOrderTotal = (Common_OrderManage_OrderInfo)this.FindControl("lit_Common_OrderManage_OrderInfo");

            this.listOrders = (System.Web.UI.WebControls.DataList)this.FindControl("listOrders");
            
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("UserOrders", "IDS_PageTitle"), HiContext.Current.Context);
            
            // These events are wired on every request so that postback clicks, page changes and
            // row commands reach their handlers.
            this.listOrders.ItemDataBound += new DataListItemEventHandler(listOrders_ItemDataBound);
            this.listOrders.ItemCommand += new DataListCommandEventHandler(listOrders_ItemCommand);
            this.lbtnSearch.Click += new EventHandler(lbtnSearch_Click);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            if (!this.Page.IsPostBack)
            {
                int todayOrderNumber = UserControlPanel.GetUserOrderCount(HiContext.Current.User.UserId);
                decimal todayOrderAmount = UserControlPanel.GetUserOrderTotalAmount(HiContext.Current.User.UserId);
                // The resource string is a format pattern filled with the current time, the order
                // count and the amount. The amount is preformatted with N2 in the invariant
                // culture, so 1234.5 becomes 1,234.50.
                this.litOrderTotal.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("UserOrders", "IDS_FromField_litOrderTotal"),
                                  DateTime.Now, todayOrderNumber, todayOrderAmount.ToString("N2", System.Globalization.CultureInfo.InvariantCulture));
                this.BindOrders();
            }
        }

        private void listOrders_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Only item and alternating rows are processed, because header, footer and separator
            // rows carry no data key for DataKeys to index.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string orderid = this.listOrders.DataKeys[e.Item.ItemIndex].ToString();

                HyperLink hlinkOrderDetails = (HyperLink)e.Item.FindControl("hlinkOrderDetails");
                LinkButton btnPay = (LinkButton)e.Item.FindControl("btnPay");
                OrderStatusLabel lblOrderStatus = (OrderStatusLabel)e.Item.FindControl("lblOrderStatus");
                Label lblOrderType = (Label)e.Item.FindControl("lblOrderType");
                // The order type is read from the label's text parsed as an integer, with 0 as the
                // fallback argument, and compared with the numeric value of OrderType.Card.
                int orderType = Globals.SafeInt(lblOrderType.Text, 0);
                if (orderType == (int)OrderType.Card)
                {
                    hlinkOrderDetails.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentOrderDetails", new object[] { orderid });
                }
                else
                {
                    hlinkOrderDetails.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentOrderDetails", new object[] { orderid });
                }
                // The pay button is switched on only when the status label's code equals the enum
                // member's name, "WAIT_BUYER_PAY"; every other row keeps the visibility set in the
                // skin.
                if (lblOrderStatus.StatusCode == OrderStatus.WAIT_BUYER_PAY.ToString())
                {
                    btnPay.Visible = true;
                }
            }
        }

        private void listOrders_ItemCommand(object sender, DataListCommandEventArgs e)
        {
            // Sort commands are ignored here; any other command looks up the row's order id
            // through DataKeys using the item index.
            if (e.CommandName != "Sort")
            {
                string orderId = this.listOrders.DataKeys[e.Item.ItemIndex].ToString();
                // The status is read again from storage rather than from the rendered row, so the
                // pay check uses the order's current state. Enum.Parse turns a stored name such as
                // "WAIT_BUYER_PAY" into the enum value and throws if the name is not a member.
                string orderStatus = Order.GetCurrentOrderStatu(orderId);
                if (e.CommandName == "Pay" && StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), orderStatus), OrderActions.BUYER_PAY))
                {
                    OrderInfo order = Order.GetOrderInfo(orderId);
                    if (AgentControlPanel.AgentPayForMember(order))
                    {
                        ShowMessage("已经成功的为该会员付款", true);
                        // Rebinding after a successful payment makes the list reflect the payment.
                        BindOrders();
                    }
                    else
                    {
                        ShowMessage("付款失败,请查看你的预付款余额是否不足", false);
                    }
                }
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindOrders();
        }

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
            // Page size flows from the query's defaults into the pager, while the page index flows
            // from the pager into the query.
            this.pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = this.pager.PageIndex;
            int total = 0;
            DataTable dataTable = AgentControlPanel.GetAgentMemberOrders(HiContext.Current.User.UserId, query, out total);
            this.listOrders.DataSource = dataTable;
            this.listOrders.DataBind();

            // The pager and the page indicator both receive the total returned through the out
            // parameter. The total page count is computed only after the pager holds that total.
            this.pager.TotalRecords = this.currentPage.TotalRecords = total;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
        }
    }
}
