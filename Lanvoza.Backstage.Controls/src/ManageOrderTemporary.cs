/*
 * Lists temporary orders (the query sets IsTemporary) with search filters, paging, sorting and
 * single or batch deletion. The filters live in the query string. The search button redirects to a
 * URL built from the form inputs. On the next non-postback load, the properties read those
 * parameters back, BindOrders queries OrderManager, and BindOrderSearch refills the text boxes.
 * Pager and grid rebind events reuse the same URL filters, adding the pager index and the grid's
 * sort settings. Deletions go through Order.DeleteOrder, where a return of 0 is treated as
 * success, and a successful delete is followed by a rebind.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Calendar = Lanvoza.Web.Controls.Calendar;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheck(Resource.OrderManage)]
    public class ManageOrderTemporary : AdminFramedTemplatedWebControl
    {

        TextBox txtUserName;
        TextBox txtOrderId;
        Calendar calendarStartDate;
        Calendar calendarEndDate;
        PageSizeDropDownList dropPageSize;
        LinkButton btnSearchButton;
        CustomGridView grdOrders;
		CurrentPage currentPage;
		Pager pager;
        IButton lkbtnDeleteCheck;

        /// <summary>
        /// A SkinName set on the control replaces the default skin path, and the path is assigned
        /// before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-ManageOrderTemporary.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }


        /// <summary>
        /// A control name missing from the skin gives null here, and the handler wiring below then
        /// throws NullReferenceException.
        /// </summary>
        protected override void AttachChildControls()
        {
            txtUserName = (TextBox)this.FindControl("txtUserName");
            txtOrderId = (TextBox)this.FindControl("txtOrderId");
            calendarStartDate = (Calendar)this.FindControl("calendarStartDate");
            calendarEndDate = (Calendar)this.FindControl("calendarEndDate");
            dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            btnSearchButton = (LinkButton)this.FindControl("btnSearchButton");
            grdOrders = (CustomGridView)this.FindControl("grdOrders");
			currentPage = (CurrentPage)this.FindControl("currentPage");
			pager = (Pager)this.FindControl("pager");
            lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));


            // Handlers are attached on every request, postbacks included, because the events being
            // raised arrive on postbacks.
            btnSearchButton.Click += new EventHandler(btnSearchButton_Click);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            grdOrders.ReBindData += new CustomGridView.ReBindDataEventHandler(grdOrders_ReBindData);
            grdOrders.RowDeleting += new GridViewDeleteEventHandler(grdOrders_RowDeleting);

            lkbtnDeleteCheck.Click += new EventHandler(lkbtnDeleteCheck_Click);

            // Only the first request binds from the URL; on postbacks, binding is left to the
            // event handlers.
            if (!Page.IsPostBack)
            {
                this.BindOrders();
                this.BindOrderSearch();
            }

            //注册客户端事件
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        #region EventHandler

        /// <summary>
        /// Search does not bind directly; it redirects so the filters end up in the URL that the
        /// next request reads.
        /// </summary>
        void btnSearchButton_Click(object sender, EventArgs e)
        {
            this.ReBinderOrders();
        }

        void grdOrders_ReBindData(object sender)
        {
            this.BindOrders();
        }

        void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindOrders();
        }

        void grdOrders_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The row's DataKeys value must be a string order id, or the cast throws.
            string orderId = (string)this.grdOrders.DataKeys[e.RowIndex].Value;
            if (Lanvoza.Common.Order.DeleteOrder(orderId) == 0)
            {
                // On success the grid is rebound to drop the row; on failure the grid is left as
                // it was.
                this.BindOrders();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrderTemporary", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrderTemporary", "IDS_Message_Delete_Error"), false);
            }

        }


        #endregion


        #region CheckBox

        /// <summary>
        /// Counts checked rows and successful deletes separately. If no row is checked, the
        /// no-choice message is shown. If every checked delete fails, the error message is shown.
        /// Any partial success reports success: with 3 rows checked and 1 deleted, deleteCount is
        /// 1, so the grid rebinds and shows the success message.
        /// </summary>
        void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            int chooseIndex = 0;
            int deleteCount = 0;
            foreach (GridViewRow productItem in this.grdOrders.Rows)
            {
                // Every row must hold a "checkboxCol" CheckBox, otherwise the Checked access
                // throws NullReferenceException.
                CheckBox checkBox = (CheckBox)productItem.FindControl("checkboxCol");
                if (checkBox.Checked)
                {
                    chooseIndex++;
                    string orderId = (string)this.grdOrders.DataKeys[productItem.RowIndex].Value;
                    if (Lanvoza.Common.Order.DeleteOrder(orderId) == 0)
                    {
                        deleteCount++;
                    }
                }
            }
            if (chooseIndex == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrderTemporary", "IDS_ErrorMessage_NoChoise"), false, true);
                return;
            }
            if (deleteCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrderTemporary", "IDS_Message_Delete_Error"), false, true);
                return;
            }

            this.BindOrders();
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageOrderTemporary", "IDS_Message_Delete_Success"), true);
        }

        #endregion

        /// <summary>
        /// Unset calendar dates stay null and are passed as null to FormatUrl.
        /// </summary>
        private void ReBinderOrders()
        {
            DateTime? startTime = null;
            if (calendarStartDate.SelectedDate.HasValue)
            {
                startTime = calendarStartDate.SelectedDate;
            }
            DateTime? endTime = null;
            if (calendarEndDate.SelectedDate.HasValue)
            {
                endTime = calendarEndDate.SelectedDate;
            }
            // The values go to the admin_ManageOrderTemporary URL format as an ordered array: user
            // name, order id, start, end and page size. A one-argument Response.Redirect ends the
            // current response.
            this.Page.Response.Redirect(Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageOrderTemporary", new object[] { 
               this.txtUserName.Text, 
                this.txtOrderId.Text, 
                startTime,
                endTime,
                this.dropPageSize.SelectedValue }));

        }

        /// <summary>
        /// Builds the query from the URL filters, the pager's current index and the grid's sort
        /// column and direction.
        /// </summary>
        private void BindOrders()
        {
			Lanvoza.Common.OrdersQuery query = new Lanvoza.Common.OrdersQuery();

            query.OrderId = this.OrderId;
            query.UserName = this.UserName;
            query.StartDate = this.StartDate;
            query.EndDate = this.EndDate;
            query.IsTemporary = true;
            query.Page.PageSize = this.PageSize;
            // The page size from the URL is pushed into both the pager and the dropdown, so the
            // dropdown shows the size actually used.
            dropPageSize.SelectedValue = pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pager.PageIndex;
            query.Page.SortBy = grdOrders.SortOrderBy;
            query.Page.SortOrder = grdOrders.SortOrder;
            int count = 0;
            this.grdOrders.DataSource = OrderManager.GetOrders(query, out count);
            this.grdOrders.DataBind();

			// The total from GetOrders is set on the pager before CalculateTotalPages is called,
			// because that method depends on TotalRecords.
			pager.TotalRecords = this.currentPage.TotalRecords = count;
			this.currentPage.TotalPages = pager.CalculateTotalPages();
			this.currentPage.PageIndex = pager.PageIndex;
            //注册客户端事件
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        private void BindOrderSearch()
        {
            this.txtOrderId.Text = this.OrderId;
            this.txtUserName.Text = this.UserName;
        }

        #region  属性

        /// <summary>
        /// Returns null when the parameter is absent, unlike OrderId, which returns an empty
        /// string.
        /// </summary>
        public string UserName
        {
            get
            {
                if (this.Page.Request.QueryString["UserName"] != null)
                {
                    return this.Page.Request.QueryString["UserName"].ToString();
                }
                else
                {
                    return null;
                }
            }
        }

        public string OrderId
        {
            get
            {
                if (this.Page.Request.QueryString["OrderId"] != null)
                {
                    return this.Page.Request.QueryString["OrderId"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// An absent parameter gives null, meaning no lower bound. A present value is passed to
        /// SafeDateTime with 1 Jan 2008 as its fallback.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                if (this.Page.Request.QueryString["StartDate"] != null)
                {
                    return Globals.SafeDateTime(this.Page.Request.QueryString["StartDate"], new DateTime(2008, 1, 1));
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// An absent parameter gives null; a present value is passed to SafeDateTime with the
        /// current time as its fallback.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                if (this.Page.Request.QueryString["EndDate"] != null)
                {
                    return Globals.SafeDateTime(this.Page.Request.QueryString["EndDate"], DateTime.Now);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Defaults to 10 when absent, and 10 is also the fallback handed to SafeInt for a present
        /// value.
        /// </summary>
        public int PageSize
        {
            get
            {
                if (this.Page.Request.QueryString["PageSize"] != null)
                {
                    return Globals.SafeInt((this.Page.Request.QueryString["PageSize"].ToString()), 10);
                }
                else
                {
                    return 10;
                }
            }
        }

        #endregion
    }
}
