/*
 * Shows the admin order list, filtered by query-string values and split into pages, and lets the
 * seller confirm, mark paid, pack or delete orders from it. AttachChildControls looks up every
 * skin control by ID and wires the handlers, so the fields and events exist only after it runs.
 * Filters live in the URL: the search and the seller actions send the current form values back
 * through a redirect, and BindOrders reads them again through the read-only properties. Paging,
 * grid rebinds and deletes bind in place without a redirect. Each seller action re-reads the
 * stored order status and checks it against StatusToActionMapper before calling OrderManager.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using OrderStatusDropDownList = Lanvoza.Web.Controls.OrderStatusDropDownList;
using Calendar = Lanvoza.Web.Controls.Calendar;
using PageSizeDropDownList = Lanvoza.Web.Controls.PageSizeDropDownList;
using CustomGridView = Lanvoza.Web.Controls.CustomGridView;
using CurrentPage = Lanvoza.Web.Controls.CurrentPage;

namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// Every control field stays null until AttachChildControls fills it by ID from the skin, so
	/// the event handlers below depend on that lookup having run first.
	/// </summary>
	[PrivilegeCheck(Resource.ManageOrder)]
	public class ManageOrder : AdminFramedTemplatedWebControl
	{
		/// <summary>
		/// These seven status links reuse the current filters and change only the status, so they
		/// act as quick tabs.
		/// </summary>
		private HyperLink hlinkAllOrder;
		private HyperLink hlinkWaitConfirm;
		private HyperLink hlinkSendGoods;
		private HyperLink hlinkWaitPay;
        private HyperLink hlinkTradeFinished;
        private HyperLink hlinkPrepareGoods;
        private HyperLink hlinkRefund;
		/// <summary>
		/// The search inputs are filled from the query string on the first load and are read back
		/// only when the search redirect is built.
		/// </summary>
		private TextBox txtUserName;
		private TextBox txtShipTo;
		private TextBox txtOrderId;
		private OrderStatusDropDownList dropOrderStatus;
        private OrderTypeDropDownList dropOrderType;
		private Calendar calendarStartDate;
		private Calendar calendarEndDate;
		private PageSizeDropDownList dropPageSize;
		private LinkButton btnSearchButton;
		private DeleteMessage message;

		/// <summary>
		/// pager supplies the page index and record count, and currentPage mirrors them for
		/// display.
		/// </summary>
		private Lanvoza.Web.Controls.CustomGridView grdOrders;
		private Lanvoza.Web.Controls.CurrentPage currentPage;
		private ASPNET.WebControls.Pager pager;
        /// <summary>
        /// ButtonManager.Create wraps the found control, so its Click subscription goes through
        /// IButton rather than a concrete button type.
        /// </summary>
        private IButton lkbtnDeleteCheck;

	
		/// <summary>
		/// The skin path is chosen before base.OnInit is called; a null SkinName selects the
		/// default admin skin, and any other value is used as the path.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Sales/Skin-ManageOrder.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}

			base.OnInit(e);
		}

		/// <summary>
		/// If the skin lacks an ID, FindControl returns null and the cast keeps it null, so the
		/// event wiring below throws for the grid, button, pager or delete control. A control of
		/// the wrong type makes the cast throw instead.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.hlinkAllOrder = (HyperLink)this.FindControl("hlinkAllOrder");
			this.hlinkWaitConfirm = (HyperLink)this.FindControl("hlinkWaitConfirm");
			this.hlinkSendGoods = (HyperLink)this.FindControl("hlinkSendGoods");
			this.hlinkWaitPay = (HyperLink)this.FindControl("hlinkWaitPay");
			this.hlinkTradeFinished = (HyperLink)this.FindControl("hlinkTradeFinished");
            this.hlinkPrepareGoods = (HyperLink)this.FindControl("hlinkPrepareGoods");
            this.hlinkRefund = (HyperLink)this.FindControl("hlinkRefund");

			this.grdOrders = (Lanvoza.Web.Controls.CustomGridView)this.FindControl("grdOrders");
			this.currentPage = (Lanvoza.Web.Controls.CurrentPage)this.FindControl("currentPage");
			this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
			this.txtUserName = (TextBox)this.FindControl("txtUserName");
			this.txtShipTo = (TextBox)this.FindControl("txtShipTo");
			this.txtOrderId = (TextBox)this.FindControl("txtOrderId");
			this.dropOrderStatus = (Lanvoza.Web.Controls.OrderStatusDropDownList)this.FindControl("dropOrderStatus");
            this.dropOrderType = (OrderTypeDropDownList)this.FindControl("dropOrderType");
			this.calendarStartDate = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarStartDate");
			this.calendarEndDate = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarEndDate");
			this.dropPageSize = (Lanvoza.Web.Controls.PageSizeDropDownList)this.FindControl("dropPageSize");
			this.btnSearchButton = (LinkButton)this.FindControl("btnSearchButton");
			this.message = (DeleteMessage)this.FindControl("message");
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
 
			// The handlers are wired on every request, including postbacks, so grid, pager and
			// button events can be raised.
			this.grdOrders.RowDataBound += new GridViewRowEventHandler(grdOrders_RowDataBound);
			this.btnSearchButton.Click += new EventHandler(btnSearchButton_Click);
			this.grdOrders.RowCommand += new GridViewCommandEventHandler(grdOrders_RowCommand);
            grdOrders.ReBindData += new CustomGridView.ReBindDataEventHandler(grdOrders_ReBindData);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            this.grdOrders.RowDeleting += new GridViewDeleteEventHandler(grdOrders_RowDeleting);
            this.lkbtnDeleteCheck.Click += new EventHandler(lkbtnDeleteCheck_Click);

			// Links and the first binding are built only on the initial GET. On postbacks the work
			// is left to the event handlers.
			if (!Page.IsPostBack)
			{
				// The arguments follow the same order as in ReBinderOrders (user, ship-to, id,
				// status, type, start, end, page size), and the URL pattern depends on that order.
				// For example, while viewing user "x", every tab link still carries "x" and the
				// page size.
				this.hlinkAllOrder.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", UserName, ShipTo, OrderId, (int)OrderStatus.AllStatus, OrderType, StartDate, EndDate, PageSize);
				this.hlinkWaitConfirm.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", UserName, ShipTo, OrderId, (int)OrderStatus.WAIT_SELLER_CONFIRM_TRADE, OrderType, StartDate, EndDate, PageSize);
				this.hlinkWaitPay.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", UserName, ShipTo, OrderId, (int)OrderStatus.WAIT_BUYER_PAY, OrderType, StartDate, EndDate, PageSize);
				this.hlinkRefund.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", UserName, ShipTo, OrderId, (int)OrderStatus.BUYER_REFUND, OrderType, StartDate, EndDate, PageSize);
				this.hlinkSendGoods.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", UserName, ShipTo, OrderId, (int)OrderStatus.WAIT_SELLER_SEND_GOODS, OrderType, StartDate, EndDate, PageSize);
				this.hlinkPrepareGoods.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", UserName, ShipTo, OrderId, (int)OrderStatus.PREPARE_GOODS, OrderType, StartDate, EndDate, PageSize);
				this.hlinkTradeFinished.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrders", UserName, ShipTo, OrderId, (int)OrderStatus.TRADE_FINISHED, OrderType, StartDate, EndDate, PageSize);

				// BindOrders queries with the URL filters, then BindOrderSearch copies those same
				// values into the inputs so the form matches the list.
				this.BindOrders();
                this.BindOrderSearch();
			}
            // The client checkbox script is registered here on every request, and again in
            // BindOrders whenever the grid is rebound.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}

        /// <summary>
        /// Each data row gets detail, edit and close links and a status-specific action button.
        /// Header, footer and pager rows are skipped.
        /// </summary>
        private void grdOrders_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // A negative row index yields an empty order id instead of indexing DataKeys.
                string orderId = (e.Row.RowIndex < 0) ? String.Empty : this.grdOrders.DataKeys[e.Row.RowIndex].Value.ToString();
                HyperLink hlinkSearch = (HyperLink)e.Row.FindControl("lkbtnSearch");
                HyperLink hlinkEdit = (HyperLink)e.Row.FindControl("lkbtnEdit");
                HyperLink hlinkClose = (HyperLink)e.Row.FindControl("lkbtnClose");
                HyperLink hlinkBuyerRefund = (HyperLink)e.Row.FindControl("lkbtnBuyerRefund");
                HyperLink hlinkSendGoods = (HyperLink)e.Row.FindControl("lkbtnSendGoods");
                Label lblOrderType = (Label)e.Row.FindControl("lblOrderType");
                // The order type is taken from the row's label text. Globals.SafeInt is given 0 as
                // its fallback, and the result is compared with ChargeOrder to choose between the
                // card-order pages and the regular pages.
                int orderType = Globals.SafeInt(lblOrderType.Text, 0);
                if (orderType == (int)Lanvoza.Common.OrderType.ChargeOrder)
                {
                    hlinkSearch.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_CardOrderDetails", orderId);
                    hlinkEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_EditCardOrder", orderId);
                    hlinkClose.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_CloseCardOrder", orderId);
                }
                else
                {
                    hlinkSearch.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_OrderDetails", orderId);
                    hlinkEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_EditOrder", orderId);
                    hlinkClose.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_CloseOrder", orderId);
                }
                // StatusCode is compared with the enum member names from ToString(), so the label
                // must carry the status name rather than its number.
                OrderStatusLabel lnkOrderStatus = (OrderStatusLabel)e.Row.FindControl("lblOrderStatus");                
                ImageLinkButton lkbOption1 = (ImageLinkButton)e.Row.FindControl("lkbOption1");
                if (lnkOrderStatus.StatusCode == OrderStatus.WAIT_SELLER_CONFIRM_TRADE.ToString())
                {
                    // The onclick handler returns false, so clicking does not post back directly;
                    // the client function showConfirm decides whether to raise the CONFIRM_TRADE
                    // command.
                    lkbOption1.CommandName = "CONFIRM_TRADE";
                    lkbOption1.Attributes.Add("onclick", "showConfirm(this); return false;");
                    lkbOption1.Text = (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Button_WaitConfirmOrder");

                    // Edit and close are switched on only in the two waiting-status branches;
                    // elsewhere they keep the visibility the skin gives them.
                    hlinkEdit.Visible = true;
                    hlinkClose.Visible = true;
                }
                else if (lnkOrderStatus.StatusCode == OrderStatus.WAIT_BUYER_PAY.ToString())
                {
                    lkbOption1.CommandName = "CONFIRM_PAY";
                    lkbOption1.Attributes.Add("onclick", "showCofirmOrderPay(this); return false;");
                    lkbOption1.Text = (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Button_WaitBuyerPay");

                    hlinkEdit.Visible = true;
                    hlinkClose.Visible = true;
                }
                else if (lnkOrderStatus.StatusCode == OrderStatus.BUYER_REFUND.ToString())
                {
                    // Refund rows show the refund link in place of an action button.
                    lkbOption1.Visible = false;
                    hlinkBuyerRefund.Visible = true;
                }
                else if (lnkOrderStatus.StatusCode == OrderStatus.WAIT_SELLER_SEND_GOODS.ToString())
                {
                    // WAIT_SELLER_SEND_GOODS rows get the PACK_GOODS command and a visible
                    // send-goods link.
                    lkbOption1.CommandName = "PACK_GOODS";
                    lkbOption1.Attributes.Add("onclick", "showConfirmRefuse(this); return false;");
                    lkbOption1.Text = (string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Button_WailSendGoods");
                    hlinkSendGoods.Visible = true;
                    
                }
                else if (lnkOrderStatus.StatusCode == OrderStatus.PREPARE_GOODS.ToString())
                {
                    lkbOption1.Visible = false;
                    hlinkSendGoods.Visible = true;
                }
                else
                {
                    // Any other status, such as TRADE_FINISHED, has no action button.
                    lkbOption1.Visible = false;
                }
            }
        }

        /// <summary>
        /// Every command except Sort is treated as a row action. The row is located through the
        /// command source's NamingContainer, so the source must sit inside a GridViewRow. Commands
        /// matching none of the three names, such as Delete, load the order but change nothing
        /// here.
        /// </summary>
        private void grdOrders_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            //确认订单
            if (e.CommandName != "Sort")
            {
                int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
                string orderId = (string)this.grdOrders.DataKeys[rowIndex].Value;
                // The order info is read before any state change and is later passed to the
                // HiEvents calls.
                OrderInfo orderInfo = Order.GetOrderInfo(orderId);
                Label lbOrderType = (Label)grdOrders.Rows[rowIndex].FindControl("lblOrderType");
                int orderType = Globals.SafeInt(lbOrderType.Text, 0);

                // The status is re-read from storage rather than taken from the rendered row, so
                // the permission check uses the stored state. Enum.Parse throws ArgumentException
                // if the stored text is not an OrderStatus name.
                string currentStatu = Order.GetCurrentOrderStatu(orderId);
                User user = HiContext.Current.User;
                if (e.CommandName == "CONFIRM_TRADE" && StatusToActionMapper.IsAllowSellerAction(
                    (OrderStatus)Enum.Parse(typeof(OrderStatus), currentStatu), Lanvoza.SalesManagement.Components.OrderActions.SELLER_CONFIRM_ORDER))
                {
                    if (OrderManager.ConfirmOrder(orderId, user.UserId, user.Username))
                    {
                        ReBinderOrders();
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Msg_ConfirmOrder_Success"), true);
                    }
                    else
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Msg_ConfirmOrder_Error"), false);
                    }
                }
                // After a successful payment confirmation OrderPaid is raised. For a charge order,
                // SendGoods (with an empty last argument), SysConfirmGoods and OrderFinished then
                // follow in that order within the same request.
                if (e.CommandName == "CONFIRM_PAY" && StatusToActionMapper.IsAllowSellerAction(
                    (OrderStatus)Enum.Parse(typeof(OrderStatus), currentStatu), Lanvoza.SalesManagement.Components.OrderActions.SELLER_CONFIRM_PAY))
                {
                    if (OrderManager.ConfirmPay(orderId, user.UserId, user.Username))
                    {
                        HiEvents.OrderPaid(orderId,orderInfo);
                        if (orderType == (int)OrderType.ChargeOrder)
                        {
                            OrderManager.SendGoods(orderId, user.UserId, user.Username, string.Empty);
                            OrderManager.SysConfirmGoods(orderId, user.UserId, user.Username);
                            HiEvents.OrderFinished(orderId, orderInfo);
                        }
                        ReBinderOrders();
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Massage_ConfirmPay_Success"), true);
                    }
                    else
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Massage_ConfirmPay_Error"), false);
                    }
                }

                // The permission checked is the SELLER_SEND_GOODS action, while the call made is
                // PackGoods.
                if (e.CommandName == "PACK_GOODS" && StatusToActionMapper.IsAllowSellerAction(
                        (OrderStatus)Enum.Parse(typeof(OrderStatus), currentStatu), Lanvoza.SalesManagement.Components.OrderActions.SELLER_SEND_GOODS))
                {
                    if (OrderManager.PackGoods(orderId, user.UserId, user.Username))
                    {
                        ReBinderOrders();
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Massage_PackGoods_Success"), true);
                    }
                    else
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Massage_PackGoods_Error"), false);
                    }

                }
            }
        }

        /// <summary>
        /// A grid rebind reuses the current URL filters and binds in place, without a redirect.
        /// </summary>
        private void grdOrders_ReBindData(object sender)
        {
            BindOrders();
        }

		private void btnSearchButton_Click(object sender, EventArgs e)
		{
			ReBinderOrders();
		}
        /// <summary>
        /// Collects the form values and redirects to the list URL, so the new filters come back as
        /// query-string values that the properties read. Example: type 2 and page size 20 produce a
        /// URL that BindOrders later reads as OrderType 2 and PageSize 20.
        /// </summary>
        private void ReBinderOrders()
        {
            DateTime? startDate = null;
            if (calendarStartDate.SelectedDate != null)
            {
                startDate = calendarStartDate.SelectedDate;
            }
            DateTime? endDate = null;
            if (calendarEndDate.SelectedDate != null)
            {
                endDate = calendarEndDate.SelectedDate;
            }
            this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl(
                "admin_ManageOrders",
                this.txtUserName.Text,
                this.txtShipTo.Text,
                this.txtOrderId.Text,
                (int)this.dropOrderStatus.SelectedValue,
                (int)this.dropOrderType.SelectedValue,
                startDate,
                endDate,
                this.dropPageSize.SelectedValue)
                );
        }

        /// <summary>
        /// Only the page index changes; the filters still come from the query string, not from any
        /// edited text boxes.
        /// </summary>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindOrders();
        }

		/// <summary>
		/// The query is built entirely from the query-string properties, so unsubmitted edits in
		/// the search inputs have no effect until a search redirect.
		/// </summary>
		private void BindOrders()
		{
            OrdersQuery query = new OrdersQuery();
            query.OrderId = OrderId;
            query.OrderStatus = OrderStatus;
            query.OrderType = OrderType;
            query.UserName = UserName;
            query.ShipTo = ShipTo;
            query.StartDate = StartDate;
            query.EndDate = EndDate;
			query.Page.PageSize = PageSize;
            query.IsTemporary = false;
            // The page size from the URL is written to the pager and the dropdown, keeping the
            // selection in line with the list shown.
            this.dropPageSize.SelectedValue = this.pager.PageSize = query.Page.PageSize;
            // The page index and sort come from the controls' own state, so paging and sorting
            // persist across postbacks without appearing in the URL.
            query.Page.PageIndex = pager.PageIndex;
            query.Page.SortBy = grdOrders.SortOrderBy;
            query.Page.SortOrder = grdOrders.SortOrder;
            int count = 0;
            this.grdOrders.DataSource = OrderManager.GetOrders(query, out count);
            this.grdOrders.DataBind();
            // The total from GetOrders feeds both the pager and currentPage, and the pager's
            // calculated page count is then copied to currentPage.
            pager.TotalRecords = currentPage.TotalRecords = count;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}
        /// <summary>
        /// The text boxes and dropdowns are refilled from the URL so the search form shows the
        /// active filters.
        /// </summary>
        private void BindOrderSearch()
        {
            this.txtOrderId.Text = this.OrderId;
            this.txtShipTo.Text = this.ShipTo;
            this.txtUserName.Text = this.UserName;
            this.dropOrderStatus.SelectedValue = this.OrderStatus;
            this.dropOrderType.SelectedValue = this.OrderType;
        }

        /// <summary>
        /// A return value of 0 from DeleteFormalOrder counts as success, and the grid is rebound
        /// only in that case. Any other value shows the error message and leaves the grid as it
        /// was.
        /// </summary>
        private void grdOrders_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            string orderId = (string)this.grdOrders.DataKeys[e.RowIndex].Value;
            if (Order.DeleteFormalOrder(orderId) == 0)
            {
                BindOrders();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Message_Delete_Error"), false);
            }
        }

        /// <summary>
        /// count tracks checked rows and count2 tracks rows deleted with a return of 0. A single
        /// success is enough for the success path; for example, 3 checked and 1 deleted still
        /// rebinds and reports success.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            int count = 0;
            int count2 = 0;
            foreach (GridViewRow row in this.grdOrders.Rows)
            {
                CheckBox chk = (CheckBox)row.FindControl("checkboxCol");
                if (chk.Checked)
                {
                    count++;
                    string orderId = (string)this.grdOrders.DataKeys[row.RowIndex].Value;
                    if (Order.DeleteFormalOrder(orderId) == 0)
                    {
                        count2++;
                    }
                }
            }
            // With nothing checked, the message shows and the method returns before any rebind.
            if (count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Message_NoChoise"), false, true);
                return;
            }
            if (count2 == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Message_DeleteOrder_Error"), false, true);
                return;
            }
            BindOrders();
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrder", "IDS_Message_DeleteOrder_Success"), true);
        }

        #region 属性
        /// <summary>
        /// Returns null when the key is absent, unlike OrderId, which returns an empty string.
        /// </summary>
        public string UserName
        {
            get
            {
                if (this.Page.Request.QueryString["UserName"] == null)
                {
                    return null;
                }
                return this.Page.Request.QueryString["UserName"].ToString();
            }
        }


        public string ShipTo
        {
            get
            {
                if (this.Page.Request.QueryString["ShipTo"] == null)
                {
                    return null;
                }
                return this.Page.Request.QueryString["ShipTo"].ToString();
            }
        }

        public string OrderId
        {
            get
            {
                if (this.Page.Request.QueryString["OrderId"] == null)
                {
                    return string.Empty;
                }
                return this.Page.Request.QueryString["OrderId"].ToString();
            }
        }

        /// <summary>
        /// A missing key gives AllStatus. Otherwise the value is parsed with SafeInt using a
        /// fallback of 0, and the integer is cast straight to the enum without a range check.
        /// </summary>
        public OrderStatus OrderStatus
        {
            get
            {
                if (this.Page.Request.QueryString["OrderStatus"] == null)
                {
                    return OrderStatus.AllStatus;
                }
                return (OrderStatus)Globals.SafeInt(this.Page.Request.QueryString["OrderStatus"].ToString(), 0);
            }
        }

        /// <summary>
        /// Falls back to OrderType.All when absent, and otherwise casts the SafeInt result, whose
        /// fallback is 0.
        /// </summary>
        public OrderType OrderType
        {
            get
            {
                if (this.Page.Request.QueryString["OrderType"] == null)
                {
                    return OrderType.All;
                }
                return (OrderType)Globals.SafeInt(this.Page.Request.QueryString["OrderType"].ToString(), 0);
            }
        }

        /// <summary>
        /// Null when absent. When present, the value goes to Globals.SafeDateTime with a fixed
        /// fallback date as its second argument.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                if (this.Page.Request.QueryString["StartDate"] == null)
                {
                    return null;
                }
                return Globals.SafeDateTime(this.Page.Request.QueryString["StartDate"], new DateTime(2008, 1, 1));
            }
        }

        /// <summary>
        /// Null when absent. When present, DateTime.Now is passed as the SafeDateTime fallback, so
        /// the end date is evaluated at request time.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                if (this.Page.Request.QueryString["EndDate"] == null)
                {
                    return null;
                }
                return Globals.SafeDateTime(this.Page.Request.QueryString["EndDate"], DateTime.Now);
            }
        }


		/// <summary>
		/// The page size defaults to 10 both when the key is absent and as the SafeInt fallback.
		/// </summary>
		public int PageSize
		{
			get
			{
				if (this.Page.Request.QueryString["PageSize"] == null)
				{
					return 10;
				}
				return Globals.SafeInt(this.Page.Request.QueryString["PageSize"].ToString(), 10);
			}
		}
		#endregion
	}
}
