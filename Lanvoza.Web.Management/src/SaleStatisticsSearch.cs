/*
 * Search panel that turns its date pickers, page-size dropdown and product name box into a
 * SaleStatisticsQuery and notifies its host when search is clicked. The host subscribes to
 * ReSearch and, in the handler, reads Item to get the current criteria.
 */
using System;
using System.Web.UI;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;
using Lanvoza.SalesManagement.Components;


namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class SaleStatisticsSearch : AdminTemplatedWebControl
    {
        private WebCalendar calendarStartDate;
        private WebCalendar calendarEndDate;
        private TextBox txtProductName;
        private PageSizeDropDownList dropPageSize;
        private IButton btnSearchButton;

        public event ReSearchEventHandler ReSearch;

        protected override void AttachChildControls()
        {
            this.calendarStartDate = (WebCalendar)this.FindControl("calendarStartDate");
            this.calendarEndDate = (WebCalendar)this.FindControl("calendarEndDate");

            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            this.txtProductName = (TextBox)this.FindControl("txtProductName");
            this.btnSearchButton = ButtonManager.Create(this.FindControl("btnSearchButton"));

            this.btnSearchButton.Click += new System.EventHandler(this.btnSearchButton_Click);
        }

        public SaleStatisticsQuery Item
        {

            get
            {
                // Each read builds a new query from the current control values; a control missing
                // from the template, or a date left unpicked, leaves that field at the query's
                // default.
                SaleStatisticsQuery dSearch = new SaleStatisticsQuery();

                if (calendarStartDate != null && calendarStartDate.SelectedDate.HasValue)
                {
                    dSearch.StartDate = calendarStartDate.SelectedDate;
                }

                if (calendarEndDate != null && calendarEndDate.SelectedDate.HasValue)
                {
                    dSearch.EndDate = calendarEndDate.SelectedDate;
                }

                if (dropPageSize != null)
                {
                    dSearch.Page.PageSize = dropPageSize.SelectedValue;
                }

                if (txtProductName != null)
                {
                    // The product text is passed through as typed, so an empty box sets QueryKey
                    // to an empty string rather than leaving it unset.
                    dSearch.QueryKey = txtProductName.Text;
                }

                return dSearch;
            }
        }


        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            // Forwards the button click to ReSearch subscribers, passing the button as sender.
            ReSearch(sender, e);
        }

        public delegate void ReSearchEventHandler(object sender, EventArgs e);
    }
}
