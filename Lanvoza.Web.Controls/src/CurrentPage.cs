namespace Lanvoza.Web.Controls
{
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Writes where a pager stands: the record count and the page shown of all pages. PageIndex
    /// counts from 1; 0 (a pager reset) is shown as page 1.
    /// </summary>
    public class CurrentPage : Literal
    {
        public int TotalRecords
        {
            get
            {
                return (this.ViewState["TotalRecords"] == null) ? 0 : (int) this.ViewState["TotalRecords"];
            }
            set
            {
                this.ViewState["TotalRecords"] = value;
            }
        }

        public int TotalPages
        {
            get
            {
                return (this.ViewState["TotalPages"] == null) ? 0 : (int) this.ViewState["TotalPages"];
            }
            set
            {
                this.ViewState["TotalPages"] = value;
            }
        }

        public int PageIndex
        {
            get
            {
                return (this.ViewState["PageIndex"] == null) ? 1 : (int) this.ViewState["PageIndex"];
            }
            set
            {
                this.ViewState["PageIndex"] = value;
            }
        }

        /// <summary>
        /// "共{0}条记录 第{1}/{2}页" filled with the record count, the page shown and the page count.
        /// </summary>
        public static string FormatCurrentPage(int totalRecords, int pageIndex, int totalPages)
        {
            int pages = (totalPages < 1) ? 1 : totalPages;
            int index = (pageIndex < 1) ? 1 : ((pageIndex > pages) ? pages : pageIndex);
            return string.Format(CultureInfo.InvariantCulture, "共{0}条记录 第{1}/{2}页", totalRecords, index, pages);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            this.Text = FormatCurrentPage(this.TotalRecords, this.PageIndex, this.TotalPages);
            base.Render(writer);
        }
    }
}
