/*
 * Search panel for the sales statistics page: it turns its date pickers, product name box and page
 * size list into a SaleStatisticsQuery on demand, and raises ReSearch when its search button is
 * clicked so the host control can rebind.
 */
using System;
using System.Web.UI;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 销售统计搜索
    /// </summary>
    [ParseChildren(true)]
    public class SaleStatisticsSearch : AdminTemplatedWebControl
    {
        public delegate void ReSearchEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised from the search button; ProductSaleStatistics subscribes to it and rebinds its
        /// grid.
        /// </summary>
        public event ReSearchEventHandler ReSearch;

        private Lanvoza.Web.Controls.Calendar calendarStartDate;

        private Lanvoza.Web.Controls.Calendar calendarEndDate;

        private TextBox txtProductName;
        private PageSizeDropDownList dropPageSize;

        private IButton btnSearchButton;

        #region 绑定控件和绑定
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-SaleStatisticsSearch.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.calendarStartDate = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarStartDate");
            this.calendarEndDate = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarEndDate");
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            this.txtProductName = (TextBox)this.FindControl("txtProductName");
            this.btnSearchButton = ButtonManager.Create(this.FindControl("btnSearchButton"));
            this.btnSearchButton.Click += new EventHandler(btnSearchButton_Click);
        }

        /// <summary>
        /// Builds a new query on every read, so callers that set paging or sort on the result
        /// change only their own instance. Each control is checked for null, so a skin that leaves
        /// one out leaves that part of the query at its default.
        /// </summary>
        public SaleStatisticsQuery Item
        {
            get
            {
                SaleStatisticsQuery query = new SaleStatisticsQuery();
                if (this.calendarStartDate != null)
                {      
                    // Dates are set only when picked, and the two are independent, so a query may
                    // carry either, both or neither.
                    if (this.calendarStartDate.SelectedDate != null)
                    {
                        query.StartDate = this.calendarStartDate.SelectedDate;
                    }
                }
                if (this.calendarEndDate != null)
                {
                    if (this.calendarEndDate.SelectedDate.HasValue)
                    {
                        query.EndDate = this.calendarEndDate.SelectedDate;
                    }
                }
                if (this.dropPageSize != null)
                {
                    query.Page.PageSize = this.dropPageSize.SelectedValue;
                }
                if (this.txtProductName != null)
                {
                    // The product name text is passed as QueryKey as typed, empty text included.
                    query.QueryKey = this.txtProductName.Text;
                }
                return query;
            }
        }
        #endregion

        #region 事件和方法
        /// <summary>
        /// 搜索按钮事件
        /// </summary>
        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            // Passes the button's sender and arguments straight on to ReSearch subscribers.
            this.ReSearch(sender, e);
        }
        #endregion


    }
}
