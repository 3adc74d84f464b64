/*
 * Lists orders for administrators, with status tabs, a search form, one workflow action per row,
 * bulk delete, and two callback dialogs for staff remarks and buyer messages on one order. All
 * filter and paging state lives in the query string. Tab links and the search button build an
 * admin_ManageOrders URL and redirect to it, and on the next first load BindOrders reads that URL
 * through the getter properties at the end of the class. Row binding picks the action each order
 * offers, and row commands change the order's state and then redirect back to a filtered list. The
 * remark and message dialogs answer callbacks by rendering their refreshed list into the callback
 * output, and both take the target order id from the same text box.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Plugins;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 订单管理
    /// </summary>
    [PrivilegeCheck(Privilege.Orders)]
    public class ManageOrder : AdminFramedTemplatedWebControl
    {
        HyperLink hlinkAllOrder;//所有订单
        HyperLink hlinkNotPay;//等待买家付款
        HyperLink hlinkYetPay;//买家已付款
        HyperLink hlinkSendingGoods;//等待发货
        HyperLink hlinkSendedGoods;//已发货
        HyperLink hlinkTradeFinished;//已完成
        HyperLink hlinkRequested;//申请退款
        HyperLink hlinkRefund;//完成退款

        /// <summary>
        /// Search inputs. On first load BindOrderSearch copies the current URL values back into the
        /// order id, ship-to and user name boxes, so the form shows the active filter.
        /// ReBinderOrders reads them to build the next URL. The two calendars are only read here,
        /// never restored.
        /// </summary>
        TextBox txtUserName;
        TextBox txtShipTo;
        WebCalendar calendarStartDate;
        WebCalendar calendarEndDate;
        TextBox txtOrderId;
        OrderStautsForSearchDropDownList dropOrderStatus;
        PaymentDropDownList dropPayment;
        PageSizeDropDownList dropPageSize;
        LinkButton btnSearchButton;
        /// <summary>
        /// Found inside dlgAdminRemark rather than on the page, like the other remark controls, so
        /// the dialog must be located first.
        /// </summary>
        ASPNET.WebControls.CallBack CBRemarkList;

        CustomGridView grdOrders;

        ASPNET.WebControls.Pager pager;

        IButton lkbtnDeleteCheck;
        StatusMessage Status;
        ASPNET.WebControls.Dialog dlgAdminRemark;

        TextBox txtRemark;
        /// <summary>
        /// Holds the order id that both dialogs work on. Remark binding, remark adds, and every
        /// leave-word query, reply and read flag use this box, so the leave-word dialog also
        /// depends on this control from the remark dialog.
        /// </summary>
        TextBox txtRemarkOrderId;

        ASPNET.WebControls.TemplatedList dlstRemarkList;

        ASPNET.WebControls.Dialog dlgLeaveWord;
        ASPNET.WebControls.CallBack CBLeaveWord;
        ASPNET.WebControls.TemplatedList dlstLeaveWord;
        ASPNET.WebControls.CallBack CBPager;
        ASPNET.WebControls.Pager leaveWordPager;

        TextBox txtLeaveWordAdd;
        /// <summary>
        /// Runs on every request because event handlers are not kept between requests. Only the
        /// first load builds the tab links and binds data; postback handlers either rebind
        /// themselves or redirect to a new URL.
        /// </summary>
        protected override void AttachChildControls()
        {
            Status = (StatusMessage)FindControl("Status");
            hlinkAllOrder = (HyperLink)FindControl("hlinkAllOrder");
            hlinkNotPay = (HyperLink)FindControl("hlinkNotPay");
            hlinkYetPay = (HyperLink)FindControl("hlinkYetPay");
            hlinkSendingGoods = (HyperLink)FindControl("hlinkSendingGoods");
            hlinkSendedGoods = (HyperLink)FindControl("hlinkSendedGoods");
            hlinkTradeFinished = (HyperLink)FindControl("hlinkTradeFinished");
            hlinkRequested = (HyperLink)FindControl("hlinkRequested");
            hlinkRefund = (HyperLink)FindControl("hlinkRefund");

            txtUserName = (TextBox)FindControl("txtUserName");
            txtShipTo = (TextBox)FindControl("txtShipTo");
            txtOrderId = (TextBox)FindControl("txtOrderId");
            dropOrderStatus = (OrderStautsForSearchDropDownList)FindControl("dropOrderStatus");
            calendarStartDate = (WebCalendar)FindControl("calendarStartDate");
            calendarEndDate = (WebCalendar)FindControl("calendarEndDate");

            dropPageSize = (PageSizeDropDownList)FindControl("dropPageSize");
            dropPayment = (PaymentDropDownList)FindControl("dropPayment");
            btnSearchButton = (LinkButton)FindControl("btnSearchButton");

            grdOrders = (CustomGridView)FindControl("grdOrders");
            pager = (ASPNET.WebControls.Pager)FindControl("pager");

            lkbtnDeleteCheck = ButtonManager.Create(FindControl("lkbtnDeleteCheck"));

            grdOrders.RowDataBound += grdOrders_RowDataBound;
            pager.IndexChanged += pager_IndexChanged;
            lkbtnDeleteCheck.Click += lkbtnDeleteCheck_Click;
            grdOrders.ReBindData += grdOrders_ReBindData;
            btnSearchButton.Click += btnSearchButton_Click;

            //订单备注

            dlgAdminRemark = (ASPNET.WebControls.Dialog)FindControl("dlgAdminRemark");
            // Controls inside a dialog sit in its naming container, so they are looked up on the
            // dialog and not through the page's FindControl.
            CBRemarkList = (ASPNET.WebControls.CallBack)dlgAdminRemark.FindControl("CBRemarkList");
            txtRemark = (TextBox)dlgAdminRemark.FindControl("txtRemark");
            txtRemarkOrderId = (TextBox)dlgAdminRemark.FindControl("txtRemarkOrderId");
            dlstRemarkList = (ASPNET.WebControls.TemplatedList)dlgAdminRemark.FindControl("dlstRemarkList");

            dlgLeaveWord = (ASPNET.WebControls.Dialog)FindControl("dlgLeaveWord");
            CBLeaveWord = (ASPNET.WebControls.CallBack)dlgLeaveWord.FindControl("CBLeaveWord");
            dlstLeaveWord = (ASPNET.WebControls.TemplatedList)dlgLeaveWord.FindControl("dlstLeaveWord");
            CBPager = (ASPNET.WebControls.CallBack)dlgLeaveWord.FindControl("CBPager");
            leaveWordPager = (ASPNET.WebControls.Pager)dlgLeaveWord.FindControl("leaveWordPager");
            txtLeaveWordAdd = (TextBox)dlgLeaveWord.FindControl("txtLeaveWordAdd");

            CBRemarkList.Callback += CBRemarkList_Callback;
            dlstRemarkList.CallBackCommand += dlstRemarkList_CallBackCommand;

            CBLeaveWord.Callback += CBLeaveWord_Callback;
            CBPager.Callback += CBPager_Callback;
            dlstLeaveWord.CallBackReBindData += dlstLeaveWord_CallBackReBindData;
            dlstLeaveWord.ItemDataBound += dlstLeaveWord_ItemDataBound;
            grdOrders.RowCommand += grdOrders_RowCommand;
            if (!Page.IsPostBack)
            {
                // Each tab fixes payment, shipping and refund status for BindOrders and keeps the
                // current page size. Only the all-orders tab passes IsAllSelect=true, which makes
                // BindOrders ignore those three statuses. The finished tab instead sets
                // OrderStatusForSearch.ClosedTransaction, which BindOrders turns into a
                // GroupBuyFaild activity filter with no refund.
                hlinkAllOrder.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", null, null, null, (int)OrderStatusForSearch.All, (int)PaymentStatus.All, (int)ShippingStatus.All, (int)RefundStatus.All, null, null, null, PageSize) + "&IsAllSelect=true";
                hlinkNotPay.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", null, null, null, (int)OrderStatusForSearch.All, (int)PaymentStatus.Noception, (int)ShippingStatus.NoShiping, (int)RefundStatus.None, null, null, null, PageSize) + "&IsAllSelect=false";
                hlinkYetPay.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", null, null, null, (int)OrderStatusForSearch.All, (int)PaymentStatus.Pay, (int)ShippingStatus.NoShiping, (int)RefundStatus.None, null, null, null, PageSize) + "&IsAllSelect=false";
                hlinkSendingGoods.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", null, null, null, (int)OrderStatusForSearch.All, (int)PaymentStatus.All, (int)ShippingStatus.Paked, (int)RefundStatus.None, null, null, null, PageSize) + "&IsAllSelect=false";
                hlinkSendedGoods.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", null, null, null, (int)OrderStatusForSearch.All, (int)PaymentStatus.All, (int)ShippingStatus.Shipping, (int)RefundStatus.None, null, null, null, PageSize) + "&IsAllSelect=false";
                hlinkTradeFinished.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", null, null, null, (int)OrderStatusForSearch.ClosedTransaction, (int)PaymentStatus.All, (int)ShippingStatus.All, (int)RefundStatus.None, null, null, null, PageSize) + "&IsAllSelect=false";
                hlinkRequested.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", null, null, null, (int)OrderStatusForSearch.All, (int)PaymentStatus.All, (int)ShippingStatus.All, (int)RefundStatus.Applied, null, null, null, PageSize) + "&IsAllSelect=false";
                hlinkRefund.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", null, null, null, (int)OrderStatusForSearch.All, (int)PaymentStatus.All, (int)ShippingStatus.All, (int)RefundStatus.Refunded, null, null, null, PageSize) + "&IsAllSelect=false";

                // The payment list must be bound before BindOrderSearch sets its SelectedValue,
                // because the item being selected has to exist already.
                dropPayment.DataBind();
                this.BindOrders();
                this.BindOrderSearch();
            }
            //绑定复选框事件,用于全局选择
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
        /// <summary>
        /// 重新绑定当前订单
        /// </summary>
        private void ReBinderOrders(PaymentStatus paymentStatus, ShippingStatus shippingStatus, RefundStatus refundStatus, int? pageIndex, bool IsAllSelect)
        {
            // Turns the current search form and the given statuses into a list URL and redirects,
            // so the grid is rebuilt by a fresh GET instead of in this postback. Empty calendars
            // stay null and are left out of the date range.
            DateTime? startTime = null;
            if (calendarStartDate.SelectedDate != null)
                startTime = calendarStartDate.SelectedDate;
            DateTime? endTime = null;
            if (calendarEndDate.SelectedDate != null)
                endTime = calendarEndDate.SelectedDate;
            // Single quotes are removed from the text fields before they are URL-encoded. A null
            // pageIndex keeps the pager's current page, while the search button passes 1 so a new
            // search starts on the first page. The bool is written as "True" or "False", which the
            // IsAllSelect getter parses back case-insensitively.
            string ReBinderOrders = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", Page.Server.UrlEncode(txtUserName.Text.Replace("'", "")), Page.Server.UrlEncode(txtShipTo.Text.Replace("'", "")), Page.Server.UrlEncode(txtOrderId.Text.Replace("'", "")), (int)this.dropOrderStatus.SelectedValue, (int)paymentStatus, (int)shippingStatus, (int)refundStatus, dropPayment.SelectedValue, startTime, endTime, dropPageSize.SelectedValue) + "&pageIndex=" + (pageIndex.HasValue ? pageIndex.ToString() : pager.PageIndex.ToString()) + "&IsAllSelect=" + IsAllSelect;
            Page.Response.Redirect(ReBinderOrders);
        }
        private void BindOrders()
        {
            // Every filter comes from the query-string properties and not from the form controls,
            // so a bind always shows the URL that loaded the page. Only the page index can come
            // from the pager during a postback.
            OrderQuery query = new OrderQuery
            {
                OrderId = OrderId,
                UserName = UserName,
                ShipTo = ShipTo,
                GroupBuyId = GroupBuyId,
                StartDate = StartDate,
                EndDate = EndDate,
                Page = { PageSize = PageSize },
                PaymentType = PaymentType,
                ActivityStatus = ActivityStatus.All
            };
            // When IsAllSelect is true the tab statuses are skipped, and only the OrderStatus
            // branch below can narrow the list by status.
            if (!IsAllSelect)
            {
                query.RefundStatus = OrderRefundStatus;
                query.PaymentStatus = OrderPaymentStatus;
                query.ShippingStatus = OrderShippingStatus;
            }
            query.Page.SortBy = grdOrders.SortOrderBy;
            query.Page.SortOrder = grdOrders.SortOrder;
            // The shipped tab also requires no running activity and no refund, which leaves out
            // orders that are in an application or a refund.
            if (this.OrderShippingStatus == ShippingStatus.Shipping && !IsAllSelect)
            {
                query.ShippingStatus = ShippingStatus.Shipping;
                query.ActivityStatus = ActivityStatus.NoProcess;
                query.RefundStatus = RefundStatus.None;
            }
            // The search dropdown's status is applied last and overwrites what the tab set.
            // Example: a URL with OrderPaymentStatus=Noception and OrderStatus=WaitSendGoods ends
            // as Pay, Paked and None. All other values leave the tab filters untouched.
            if (this.OrderStatus != OrderStatusForSearch.All)
            {
                if (this.OrderStatus == OrderStatusForSearch.WaitPay)
                {
                    query.PaymentStatus = PaymentStatus.Noception;
                }
                else if (this.OrderStatus == OrderStatusForSearch.WaitPackGoods)
                {
                    query.ActivityStatus = ActivityStatus.GroupBuyAccess;
                }
                else if (this.OrderStatus == OrderStatusForSearch.WaitFinished)
                {
                    query.PaymentStatus = PaymentStatus.Pay;
                    query.ShippingStatus = ShippingStatus.NoShiping;
                    query.RefundStatus = RefundStatus.None;
                }
                else if (this.OrderStatus == OrderStatusForSearch.WaitSendGoods)
                {
                    query.PaymentStatus = PaymentStatus.Pay;
                    query.ShippingStatus = ShippingStatus.Paked;
                    query.RefundStatus = RefundStatus.None;
                }
                else if (this.OrderStatus == OrderStatusForSearch.FinishOrder)
                {
                    query.PaymentStatus = PaymentStatus.Pay;
                    query.ShippingStatus = ShippingStatus.Shipping;
                    query.ActivityStatus = ActivityStatus.NoProcess;
                    query.RefundStatus = RefundStatus.None;
                }
                else if (this.OrderStatus == OrderStatusForSearch.Close)
                {
                    query.PaymentStatus = PaymentStatus.Noception;
                    query.ShippingStatus = ShippingStatus.Paked;
                    query.RefundStatus = RefundStatus.None;
                }
                else if (this.OrderStatus == OrderStatusForSearch.NotShipping)
                {
                    query.PaymentStatus = PaymentStatus.Noception;
                    query.ShippingStatus = ShippingStatus.Shipping;
                    query.RefundStatus = RefundStatus.None;
                }
                else if (this.OrderStatus == OrderStatusForSearch.ClosedTransaction)
                {
                    query.ActivityStatus = ActivityStatus.GroupBuyFaild;
                    query.RefundStatus = RefundStatus.None;
                }
                else if (this.OrderStatus == OrderStatusForSearch.NotRefund)
                {
                    query.RefundStatus = RefundStatus.Applied;
                }
                else if (this.OrderStatus == OrderStatusForSearch.Refunded)
                {
                    query.RefundStatus = RefundStatus.Refunded;

                }
                else if (this.OrderStatus == OrderStatusForSearch.Denied)
                {
                    query.RefundStatus = RefundStatus.Denied;
                }
            }
            // The page size from the URL, 10 by default, is pushed into both the pager and the
            // page-size dropdown so all three agree.
            dropPageSize.SelectedValue = pager.PageSize = query.Page.PageSize;
            // The page index is taken from the URL on the first load; on postbacks the pager keeps
            // its own index, so a pager IndexChanged rebind shows the newly chosen page.
            if (!Page.IsPostBack)
                pager.PageIndex = PageIndex;
            query.Page.PageIndex = pager.PageIndex;

            DbQueryResult result = Orders.GetOrders(query);
            grdOrders.DataSource = result.Data;
            grdOrders.DataBind();

            // The total count lets the pager work out how many pages exist for the current page
            // size.
            pager.TotalRecords = result.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
        private void BindOrderSearch()
        {
            // Restores the search form from the URL; the dates are not written back.
            txtOrderId.Text = OrderId;
            txtShipTo.Text = ShipTo;
            txtUserName.Text = UserName;
            dropOrderStatus.SelectedValue = OrderStatus;
            dropPayment.SelectedValue = PaymentType;
        }
        protected virtual void Msg(StatusMessage state, string msg, bool success)
        {
            // A null status control is ignored instead of throwing, so callers need not check for
            // it.
            if (null != state)
            {
                state.Success = success;
                state.Text = msg;
                state.Visible = true;
            }
        }
        void btnSearchButton_Click(object sender, EventArgs e)
        {
            // Searching clears the tab statuses: they are all set to All, IsAllSelect is true and
            // the page is 1. Only the dropdown status still narrows the result.
            ReBinderOrders(PaymentStatus.All, ShippingStatus.All, RefundStatus.All, 1, true);
        }
        void pager_IndexChanged(object sender, EventArgs e)
        {
            // A pager click is a postback, so BindOrders takes the new index from the pager and
            // not from the URL. A later ReBinderOrders call with a null index carries that page
            // forward.
            this.BindOrders();
        }

        void grdOrders_ReBindData(object sender)
        {
            // Raised by the grid itself, for example after a sort. BindOrders picks up the grid's
            // current SortOrderBy and SortOrder.
            this.BindOrders();
        }

        void grdOrders_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no order data, so only data rows are handled.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string orderid = grdOrders.DataKeys[e.Row.RowIndex].Value.ToString();
                // The data item must carry an integer GroupBuyId; a value above 0 marks a
                // group-buy order and enables the group-buy checks further down.
                int groupBuyId = (int)DataBinder.Eval(e.Row.DataItem, "GroupBuyId");
                HyperLink lkbtnSearch = (HyperLink)e.Row.FindControl("lkbtnSearch");
                HyperLink lkbtnEdit = (HyperLink)e.Row.FindControl("lkbtnEdit");
                HyperLink lkbtnBuyerRefund = (HyperLink)e.Row.FindControl("lkbtnBuyerRefund");
                HyperLink lkbtnSendGoods = (HyperLink)e.Row.FindControl("lkbtnSendGoods");
                ImageLinkButton lnkbtnCommond = (ImageLinkButton)e.Row.FindControl("lkbOption1");
                lkbtnSearch.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_OrderDetails", orderid);
                lkbtnEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_EditOrder", orderid);

                ActivityStatusLabel lblOrderActivityStatus = (ActivityStatusLabel)e.Row.FindControl("lblOrderActivityStatus");
                PaymentStatusLabel lblOrderPaymentStatus = (PaymentStatusLabel)e.Row.FindControl("lblOrderPaymentStatus");
                ShippingStatusLabel lblOrderShippingStatus = (ShippingStatusLabel)e.Row.FindControl("lblOrderShippingStatus");
                RefundStatusLabel lblOrderRefundStatus = (RefundStatusLabel)e.Row.FindControl("lblOrderRefundStatus");

                Label lblIsCOD = (Label)e.Row.FindControl("lblIsCOD");

                // The status labels are bound with raw numeric codes in their text. Text that
                // cannot be parsed falls back to the neutral state, so an empty refund label
                // becomes RefundStatus.None and is hidden below.
                lblOrderActivityStatus.StatusCode = (ActivityStatus)Globals.SafeInt(lblOrderActivityStatus.Text, (int)ActivityStatus.NoProcess);
                lblOrderPaymentStatus.StatusCode = (PaymentStatus)Globals.SafeInt(lblOrderPaymentStatus.Text, (int)PaymentStatus.Noception);
                lblOrderShippingStatus.StatusCode = (ShippingStatus)Globals.SafeInt(lblOrderShippingStatus.Text, (int)ShippingStatus.NoShiping);
                lblOrderRefundStatus.StatusCode = (RefundStatus)Globals.SafeInt(lblOrderRefundStatus.Text, (int)RefundStatus.None);

                bool isCOD = Globals.SafeBool(lblIsCOD.Text, false);
                //判断是否退款
                if (lblOrderRefundStatus.StatusCode == RefundStatus.None)
                {
                    // Only one of the payment and refund labels shows at a time: the refund status
                    // replaces the payment status once any refund state is set.
                    lblOrderRefundStatus.Visible = false;
                    lblOrderPaymentStatus.Visible = true;
                }
                else
                {
                    lblOrderRefundStatus.Visible = true;
                    lblOrderPaymentStatus.Visible = false;
                }
                //判断是否正在申请
                if (lblOrderActivityStatus.StatusCode == ActivityStatus.NoProcess)
                {
                    // The same swap happens for shipping: an order in an activity shows its
                    // activity status in place of its shipping status.
                    lblOrderActivityStatus.Visible = false;
                    lblOrderShippingStatus.Visible = true;
                }
                else
                {
                    lblOrderActivityStatus.Visible = true;
                    lblOrderShippingStatus.Visible = false;
                }
                //捆绑活动
                if (lblOrderActivityStatus.StatusCode != ActivityStatus.NoProcess)
                {
                    // An order in any activity offers no row action, and the method returns before
                    // the link settings below, so those links keep their markup defaults.
                    lnkbtnCommond.Visible = false;
                    return;
                }

                // The rest picks the single row action from payment, COD, refund and shipping
                // state. Unpaid COD orders move through pack and confirm without a payment step,
                // while other unpaid orders only offer a payment confirmation.
                if (lblOrderPaymentStatus.StatusCode == PaymentStatus.Noception)
                {
                    if (isCOD)
                    {
                        if (lblOrderShippingStatus.StatusCode == ShippingStatus.NoShiping)
                        {
                            lnkbtnCommond.CommandName = "PACK_GOODS";
                            // The confirm dialog runs on click, and cancelling it returns false,
                            // which stops the postback, so the command reaches
                            // grdOrders_RowCommand only after the admin agrees.
                            lnkbtnCommond.Attributes.Add("onclick", string.Format("return confirm('{0}');", (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_OrderOption_PackGoods")));
                            lnkbtnCommond.Text = (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Button_WailSendGoods");
                            lkbtnSendGoods.Visible = true;
                        }
                        else if (lblOrderShippingStatus.StatusCode == ShippingStatus.Paked)
                        {
                            // A packed COD order has nothing to confirm here; only the send-goods
                            // link stays visible.
                            lnkbtnCommond.Visible = false;
                            lkbtnSendGoods.Visible = true;
                        }
                        else if (lblOrderShippingStatus.StatusCode == ShippingStatus.Shipping)
                        {
                            lnkbtnCommond.CommandName = "CONFIRM_GOODS";
                            lnkbtnCommond.Attributes.Add("onclick", string.Format("return confirm('{0}');", (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_OrderOption_FinishedOrder")));
                            lnkbtnCommond.Text = (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Button_FinishedPackGoods");
                        }
                        else
                        {
                            lnkbtnCommond.Visible = false;
                        }
                    }
                    else
                    {
                        // A non-COD unpaid order can only be marked as paid, and it stays
                        // editable.
                        lnkbtnCommond.CommandName = "CONFIRM_PAY";
                        lnkbtnCommond.Attributes.Add("onclick", string.Format("return confirm('{0}');", (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_OrderOption_Pay")));
                        lnkbtnCommond.Text = (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Button_WaitBuyerPay");
                        lkbtnEdit.Visible = true;
                    }
                }
                else
                {
                    //退款
                    if (lblOrderRefundStatus.StatusCode == RefundStatus.Applied)
                    {
                        // A paid order with a refund request shows only the buyer-refund link and
                        // no row action.
                        lnkbtnCommond.Visible = false;
                        lkbtnBuyerRefund.Visible = true;
                    }
                    else
                    {
                        // A paid order without a pending refund request follows the shipping
                        // state: not shipped offers packing, packed offers only sending, shipping
                        // offers completion, and any other state shows nothing.
                        if (lblOrderShippingStatus.StatusCode == ShippingStatus.NoShiping)
                        {
                            lnkbtnCommond.CommandName = "PACK_GOODS";
                            lnkbtnCommond.Attributes.Add("onclick", string.Format("return confirm('{0}');", (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_OrderOption_PackGoods")));
                            lnkbtnCommond.Text = (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Button_WailSendGoods");
                            // For a group-buy order the send-goods link appears only once the
                            // group buy has reached EndUntreated. Example: with GroupBuyId 7 and
                            // any other status, packing is offered but the send link stays hidden.
                            if (groupBuyId > 0)
                            {
                                GroupBuyStatus IsEndUntreated = (GroupBuyStatus)DataBinder.Eval(e.Row.DataItem, "GroupBuyStatus");
                                if (IsEndUntreated == GroupBuyStatus.EndUntreated)
                                {
                                    lkbtnSendGoods.Visible = true;
                                }
                                else
                                {
                                    lkbtnSendGoods.Visible = false;
                                }

                            }
                            else
                            {
                                lkbtnSendGoods.Visible = true;
                            }

                        }
                        else if (lblOrderShippingStatus.StatusCode == ShippingStatus.Paked)
                        {
                            lnkbtnCommond.Visible = false;
                            // Same group-buy rule as above: packed orders of an unfinished group
                            // buy cannot be sent yet.
                            if (groupBuyId > 0)
                            {
                                GroupBuyStatus IsEndUntreated = (GroupBuyStatus)DataBinder.Eval(e.Row.DataItem, "GroupBuyStatus");
                                if (IsEndUntreated == GroupBuyStatus.EndUntreated)
                                {
                                    lkbtnSendGoods.Visible = true;
                                }
                                else
                                {
                                    lkbtnSendGoods.Visible = false;
                                }
                            }
                            else
                            {
                                lkbtnSendGoods.Visible = true;
                            }

                        }
                        else if (lblOrderShippingStatus.StatusCode == ShippingStatus.Shipping)
                        {
                            lnkbtnCommond.CommandName = "CONFIRM_GOODS";
                            lnkbtnCommond.Attributes.Add("onclick", string.Format("return confirm('{0}');", (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_OrderOption_FinishedOrder")));
                            lnkbtnCommond.Text = (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Button_FinishedPackGoods");
                        }
                        else
                        {
                            lnkbtnCommond.Visible = false;
                        }
                    }
                }
            }
        }
        void grdOrders_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Sort commands come from the header and have no data row, so they are not treated as
            // order actions.
            if (e.CommandName != "Sort")
            {
                // The button's naming container is its GridViewRow, and that row's index selects
                // the order id from DataKeys.
                int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
                string orderid = (string)grdOrders.DataKeys[rowIndex].Value;
                // The order is reloaded from the store, so the checks below use its current state
                // and not the state it had when the grid was rendered.
                OrderInfo order = Orders.GetOrderInfo(orderid);
                Lanvoza.SystemServices.User manager = HiContext.Current.User;
                if (e.CommandName == "CONFIRM_PAY")
                {
                    // These stay 0 for ordinary orders, so the group-buy closing test after
                    // payment is skipped for them.
                    int GroupBuyCount = 0;
                    int JoinCount = 0;
                    int OrderProducFCount = 0;
                    if (order.GroupBuyId > 0)
                    {
                        GroupBuyInfo GroupBuy = Promotion.GetGroupBuy(order.GroupBuyId);
                        // Payment is refused when the group buy is missing or is no longer
                        // UnderWay.
                        if (GroupBuy == null || GroupBuy.Status != GroupBuyStatus.UnderWay)
                        {
                            this.ShowMsg("当前的订单为团购订单，此团购活动已结束，所以不能支付", false);
                            return;
                        }
                        JoinCount = Promotion.GetOrderCount(order.GroupBuyId);
                        GroupBuyCount = GroupBuy.MaxCount;
                        OrderProducFCount = order.GetGroupBuyOerderNumber();
                        // Example: MaxCount 100, 95 already ordered, this order 6 gives 101 > 100,
                        // so payment is refused. With 5 the total is exactly 100 and payment goes
                        // ahead.
                        if (GroupBuyCount < (JoinCount + OrderProducFCount))
                        {
                            this.ShowMsg("当前的订单为团购订单，订购数量已超过订购总数，所以不能支付", false);
                            return;
                        }
                    }
                    // If the order does not allow seller payment confirmation, nothing happens and
                    // no message is shown.
                    if (order.CheckAction(OrderActions.SELLER_CONFIRM_PAY))
                    {
                        if (Orders.ConfirmPay(order, manager.UserId, manager.Username))
                        {
                            // The counts were taken before this payment, so an exact match means
                            // this order filled the group buy, which is then marked EndUntreated.
                            // In the example above, 95 + 5 = 100 closes it.
                            if (order.GroupBuyId > 0 && GroupBuyCount == (JoinCount + OrderProducFCount))
                            {
                                Promotion.SetGroupBuyEndUntreated(order.GroupBuyId);
                            }
                            // Redirects to the unpaid, unshipped, unrefunded filter and keeps the
                            // current page and IsAllSelect.
                            this.ReBinderOrders(PaymentStatus.Noception, ShippingStatus.NoShiping, RefundStatus.None, null, IsAllSelect);
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Massage_ConfirmPay_Success"), true);
                        }
                        else
                        {
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Massage_ConfirmPay_Error"), false);
                        }
                    }
                }
                if (e.CommandName == "PACK_GOODS")
                {
                    // Packing runs only if the order allows the seller pack action; otherwise the
                    // click does nothing.
                    if (order.CheckAction(OrderActions.SELLER_PACK_GOODS))
                    {
                        if (Orders.PackGoods(order, manager.UserId, manager.Username))
                        {
                            // Success returns to the paid, unshipped filter on the same page.
                            this.ReBinderOrders(PaymentStatus.Pay, ShippingStatus.NoShiping, RefundStatus.None, null, IsAllSelect);
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Massage_PackGoods_Success"), true);
                        }
                        else
                        {
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Massage_PackGoods_Error"), false);
                        }
                    }
                }
                if (e.CommandName == "CONFIRM_GOODS")
                {
                    // The completion button is only rendered for Shipping orders. Success
                    // redirects to the Shipping filter with no refund.
                    if (Orders.ConfirmOrder(order, manager.UserId, manager.Username))
                    {
                        this.ReBinderOrders(PaymentStatus.All, ShippingStatus.Shipping, RefundStatus.None, null, IsAllSelect);
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Button_FinishedPackGoods"), true);
                    }
                    else
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Button_FinishedPackGoods_Error"), false);
                    }
                }
            }
        }
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            CheckBox cb;
            string orderId;
            int count = 0;
            int countResult = 0;
            // Each checked row is counted. A DeleteOrder result of 0 is counted as a successful
            // deletion.
            foreach (GridViewRow row in grdOrders.Rows)
            {
                cb = (CheckBox)row.FindControl("checkboxCol");
                if (cb.Checked)
                {
                    count++;
                    orderId = (string)grdOrders.DataKeys[row.RowIndex].Value;
                    if (Orders.DeleteOrder(orderId) == 0)
                        countResult++;
                }
            }
            // No checked rows gives the no-selection message before any rebind.
            if (count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Message_NoChoise"), false, true);
                return;
            }
            // The error message appears only when none of the checked rows returned 0. Example:
            // three checked and one returning 0 still counts as success.
            if (countResult == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Message_DeleteOrder_Error"), false, true);
                return;
            }
            // The grid is rebound in place from the current URL filters instead of through a
            // redirect.
            BindOrders();
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Message_DeleteOrder_Success"), true);
        }
        /// <summary>
        /// 绑定订单备注
        /// </summary>
        private void BindOrderRemark()
        {
            // Loads every remark for the order id in the dialog's text box; the query sets no
            // paging.
            OrderRemarkQuery query = new OrderRemarkQuery();
            query.OrderId = txtRemarkOrderId.Text.ToString();
            DbQueryResult result = Orders.OrderRemarksGetByOrderId(query);
            dlstRemarkList.DataSource = result.Data;
            dlstRemarkList.DataBind();
        }

        void CBRemarkList_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
        {
            // The callback is passed to the list before the command is handled, and the command is
            // then chosen by the first parameter.
            dlstRemarkList.CallBackTrigger((ASPNET.WebControls.CallBack)sender, e);
            if (e.Parameters[0] == "BindRemark")
            {
                // Each successful branch clears edit mode, rebinds and renders the list into the
                // callback output. A failed add, update or delete renders nothing.
                dlstRemarkList.EditItemIndex = -1;
                this.BindOrderRemark();
                dlstRemarkList.RenderControl(e.Output);
            }
            if (e.Parameters[0] == "AddRemark")
            {
                OrderRemarkInfo orderRemark = new OrderRemarkInfo();
                orderRemark.OrderId = txtRemarkOrderId.Text.ToString();
                orderRemark.UserId = HiContext.Current.User.UserId;
                // Remark text is HTML-encoded before it is stored, and the date and last-changed
                // date both get the current time.
                orderRemark.Remark = Globals.HtmlEncode(txtRemark.Text);
                orderRemark.RemarkDate = DateTime.Now;
                orderRemark.LastDate = DateTime.Now;
                if (Orders.OrderRemarkAdd(orderRemark))
                {
                    dlstRemarkList.EditItemIndex = -1;
                    this.BindOrderRemark();
                    dlstRemarkList.RenderControl(e.Output);
                }
            }
            if (e.Parameters[0] == "UpdateRemark")
            {
                OrderRemarkInfo orderRemark = new OrderRemarkInfo();
                // Update expects the remark id in the second parameter and the new text in the
                // third. Convert.ToInt64 throws FormatException if the id is not numeric.
                long remarkId = System.Convert.ToInt64(e.Parameters[1]);
                string remark = e.Parameters[2];

                orderRemark.RemarkId = remarkId;
                orderRemark.Remark = Globals.HtmlEncode(remark);
                if (Orders.UpdateOrderRemark(orderRemark))
                {
                    dlstRemarkList.EditItemIndex = -1;
                    this.BindOrderRemark();
                    dlstRemarkList.RenderControl(e.Output);
                }
            }
            if (e.Parameters[0] == "DeleteRemark")
            {
                long remarkId = System.Convert.ToInt64(e.Parameters[1]);
                if (Orders.OrderRemarkDelete(remarkId))
                {
                    dlstRemarkList.EditItemIndex = -1;
                    this.BindOrderRemark();
                    dlstRemarkList.RenderControl(e.Output);
                }
            }
        }

        void dlstRemarkList_CallBackCommand(object sender, ASPNET.WebControls.CallBackCommandEventArgs e)
        {

            if (e.CommandName == "Edit")
            {
                // Edit switches the clicked item into its edit template and Cancel turns edit mode
                // off. Both rebind and render the list into the callback output.
                dlstRemarkList.EditItemIndex = e.ItemIndex;
                this.BindOrderRemark();
                dlstRemarkList.RenderControl(e.Output);
            }
            if (e.CommandName == "Cancel")
            {
                dlstRemarkList.EditItemIndex = -1;
                this.BindOrderRemark();
                dlstRemarkList.RenderControl(e.Output);
            }
        }

        /// <summary>
        /// 绑定订单留言
        /// </summary>
        /// <param name="pageIndex">如果是有传入起始值，就是要强制设置为指定页</param>
        private void LeaveWordBindData(int? pageIndex)
        {
            // A null pageIndex keeps the pager's current page. A given value forces the pager, the
            // list and the query to that page, as on first opening. Messages are read five per
            // page.
            OrderLeaveWordQuery query = new OrderLeaveWordQuery();
            if (!pageIndex.HasValue)
            {
                query.Page.PageIndex = leaveWordPager.PageIndex;
            }
            else
            {
                leaveWordPager.PageIndex = dlstLeaveWord.PageIndex = query.Page.PageIndex = pageIndex.Value;
            }
            query.Page.PageSize = 5;
            query.OrderId = txtRemarkOrderId.Text;
            DbQueryResult result = Orders.GetOrderLeaveWords(query);
            // The list is bound only when messages exist. With none, the counts below are still
            // set to 0 so the pager shows no pages.
            if (result.TotalRecords > 0)
            {
                dlstLeaveWord.DataSource = result.Data;
                dlstLeaveWord.DataBind();
            }
            leaveWordPager.TotalRecords = dlstLeaveWord.TotalRecords = result.TotalRecords;
            leaveWordPager.PageSize = dlstLeaveWord.PageSize = 5;
            // Copies the list's page index back into the pager so both show the same page after a
            // rebind.
            leaveWordPager.PageIndex = dlstLeaveWord.PageIndex;
        }

        void CBLeaveWord_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
        {
            dlstLeaveWord.CallBackTrigger((ASPNET.WebControls.CallBack)sender, e);
            if (e.Parameters[0] == "BindLeaveWord")
            {
                // Opening the dialog marks the order's messages as read and always starts on page
                // 1.
                Orders.LeaveWordReaded(txtRemarkOrderId.Text);
                this.LeaveWordBindData(1);
                dlstLeaveWord.RenderControl(e.Output);
            }
            if (e.Parameters[0] == "ReplyLeaveWord")
            {
                string orderId = txtRemarkOrderId.Text;
                OrderLeaveWord leaveWordInfo = new OrderLeaveWord();
                leaveWordInfo.OrderId = orderId;
                leaveWordInfo.UserId = HiContext.Current.User.UserId;
                // An admin reply is flagged as seen by the admin and unseen by agents and members.
                leaveWordInfo.IsAdminVisited = true;
                leaveWordInfo.IsAgentVisited = false;
                leaveWordInfo.IsMemberVisited = false;
                leaveWordInfo.PublishContent = Globals.HtmlEncode(txtLeaveWordAdd.Text);
                if (Orders.ReplyOrderLeaveWord(leaveWordInfo) > 0)
                {
                    // The input box is cleared only when the reply was stored. Either way the
                    // current page is rebound and rendered.
                    txtLeaveWordAdd.Text = string.Empty;
                }
                this.LeaveWordBindData(null);
                dlstLeaveWord.RenderControl(e.Output);
            }
        }

        //分页回调
        void CBPager_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
        {
            // Renders only the pager, so its links can refresh after the list changes page.
            leaveWordPager.RenderControl(e.Output);
        }

        void dlstLeaveWord_CallBackReBindData(object sender, ASPNET.WebControls.CallBackReBindEventArgs e)
        {
            // Rebinds the leave-word list on the pager's current page and renders it into the
            // callback output.
            this.LeaveWordBindData(null);
            dlstLeaveWord.RenderControl(e.Output);
        }

        void dlstLeaveWord_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Only item rows carry a message, so header and footer rows are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Literal litlUserRank = (Literal)e.Item.FindControl("litlUserRank");
                // The literal is bound with the author's user id and replaced by a role label.
                // Agent is checked before administrator, so a user who is both shows as agent.
                Lanvoza.SystemServices.User check = Users.GetUser(Globals.SafeInt(litlUserRank.Text, 0), false);
                if (check.IsAgent)
                {
                    litlUserRank.Text = (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Field_Agent");
                }
                else if (check.IsAdministrator)
                {
                    litlUserRank.Text = (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Field_Admin");
                }
                else
                {
                    litlUserRank.Text = (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Field_Member");
                }

            }
        }
        public int PageIndex
        {
            get
            {
                // A missing or empty pageIndex gives page 1, and 1 is also the fallback SafeInt
                // gets for text that is not a number.
                if (string.IsNullOrEmpty(Page.Request.QueryString["pageIndex"]))
                    return 1;
                return Globals.SafeInt(Page.Request.QueryString["pageIndex"], 1);
            }
        }
        public string UserName
        {
            get
            {
                // Missing or empty gives an empty string; otherwise the already URL-decoded value
                // is returned as it is.
                if (string.IsNullOrEmpty(Page.Request.QueryString["UserName"]))
                    return string.Empty;
                return Page.Request.QueryString["UserName"];
            }
        }
        public string ShipTo
        {
            get
            {
                if (string.IsNullOrEmpty(Page.Request.QueryString["ShipTo"]))
                    return string.Empty;
                return Page.Request.QueryString["ShipTo"];
            }
        }
        public string OrderId
        {
            get
            {
                if (string.IsNullOrEmpty(Page.Request.QueryString["OrderId"]))
                    return string.Empty;
                return Page.Request.QueryString["OrderId"];
            }
        }
        public OrderStatusForSearch OrderStatus
        {
            get
            {
                // Only a missing parameter means All. An empty or non-numeric value uses SafeInt's
                // fallback 0, and any integer is cast to the enum as it stands. The three status
                // getters below work the same way.
                if (Page.Request.QueryString["OrderStatus"] == null)
                    return OrderStatusForSearch.All;
                return (OrderStatusForSearch)Globals.SafeInt(Page.Request.QueryString["OrderStatus"], 0);
            }
        }
        public PaymentStatus OrderPaymentStatus
        {
            get
            {
                if (Page.Request.QueryString["OrderPaymentStatus"] == null)
                    return PaymentStatus.All;
                return (PaymentStatus)Globals.SafeInt(Page.Request.QueryString["OrderPaymentStatus"], 0);
            }
        }
        public ShippingStatus OrderShippingStatus
        {
            get
            {
                if (Page.Request.QueryString["OrderShippingStatus"] == null)
                    return ShippingStatus.All;
                return (ShippingStatus)Globals.SafeInt(Page.Request.QueryString["OrderShippingStatus"], 0);
            }
        }
        public RefundStatus OrderRefundStatus
        {
            get
            {
                if (Page.Request.QueryString["OrderRefundStatus"] == null)
                    return RefundStatus.All;
                return (RefundStatus)Globals.SafeInt(Page.Request.QueryString["OrderRefundStatus"], 0);
            }
        }
        public DateTime? StartDate
        {
            get
            {
                // A missing value means no start limit. A value that cannot be parsed gets a fixed
                // fallback date passed to SafeDateTime.
                if (Page.Request.QueryString["StartDate"] == null)
                    return null;
                return Globals.SafeDateTime(Page.Request.QueryString["StartDate"], new DateTime(2008, 01, 01));

            }
        }

        public DateTime? EndDate
        {
            get
            {
                // A missing value means no end limit. A value that cannot be parsed uses the
                // current time as SafeDateTime's fallback.
                if (Page.Request.QueryString["EndDate"] == null)
                    return null;
                return Globals.SafeDateTime(Page.Request.QueryString["EndDate"], DateTime.Now);

            }
        }
        public int PageSize
        {
            get
            {
                // Defaults to 10 rows when the parameter is missing, and 10 is also the fallback
                // SafeInt gets.
                if (Page.Request.QueryString["PageSize"] == null)
                    return 10;
                return Globals.SafeInt(Page.Request.QueryString["PageSize"], 10);
            }
        }
        public int? PaymentType
        {
            get
            {
                // Empty or missing gives null, which means no payment-type filter. GroupBuyId
                // below follows the same rule.
                if (string.IsNullOrEmpty(Page.Request.QueryString["PaymentType"]))
                    return null;
                return Globals.SafeInt(Page.Request.QueryString["PaymentType"], 0);
            }
        }
        public int? GroupBuyId
        {
            get
            {
                if (string.IsNullOrEmpty(Page.Request.QueryString["GroupBuyId"]))
                    return null;
                return Globals.SafeInt(Page.Request.QueryString["GroupBuyId"], 0);
            }
        }

        public bool IsAllSelect
        {
            get
            {

                // A missing parameter means all statuses. A present value that bool.TryParse
                // cannot read ends as false, because TryParse writes false on failure; for example
                // IsAllSelect=yes gives false and IsAllSelect=True gives true.
                if (Page.Request.QueryString["IsAllSelect"] == null) return true;

                bool IsAllSelectBool = true;
                bool.TryParse(Page.Request.QueryString["IsAllSelect"], out IsAllSelectBool);
                return IsAllSelectBool;
            }
        }

    }
}
