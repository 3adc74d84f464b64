namespace Lanvoza.Web.Controls
{
    using System;
    using System.Web.UI.WebControls;

    /// <summary>
    /// GridView that sorts on the server: a click on a column header records the column and the
    /// direction (SortOrderBy, SortOrder) and raises ReBindData, so the page queries and binds
    /// again with them.
    /// </summary>
    public class CustomGridView : GridView
    {
        public delegate void ReBindDataEventHandler(object sender);

        public event ReBindDataEventHandler ReBindData;

        public CustomGridView()
        {
            this.AutoGenerateColumns = false;
            // GridView throws on a header click when nothing handles Sorting; ReBindData does.
            this.Sorting += delegate { };
        }

        /// <summary>
        /// The column sorted on; null until a header is clicked.
        /// </summary>
        public string SortOrderBy
        {
            get
            {
                return (string) this.ViewState["SortOrderBy"];
            }
            set
            {
                this.ViewState["SortOrderBy"] = value;
            }
        }

        /// <summary>
        /// "Desc" or "Asc"; "Desc" until changed.
        /// </summary>
        public string SortOrder
        {
            get
            {
                if (this.ViewState["SortOrder"] == null)
                {
                    return "Desc";
                }
                return (string) this.ViewState["SortOrder"];
            }
            set
            {
                this.ViewState["SortOrder"] = value;
            }
        }

        /// <summary>
        /// A second click on the same column turns the direction round; a new column starts with
        /// "Desc".
        /// </summary>
        public static string NextSortOrder(string currentSortBy, string currentSortOrder, string newSortBy)
        {
            if (string.Equals(currentSortBy, newSortBy, StringComparison.OrdinalIgnoreCase))
            {
                return string.Equals(currentSortOrder, "Desc", StringComparison.OrdinalIgnoreCase) ? "Asc" : "Desc";
            }
            return "Desc";
        }

        protected override void OnSorting(GridViewSortEventArgs e)
        {
            this.SortOrder = NextSortOrder(this.SortOrderBy, this.SortOrder, e.SortExpression);
            this.SortOrderBy = e.SortExpression;
            base.OnSorting(e);
            this.OnReBindData();
        }

        protected virtual void OnReBindData()
        {
            if (this.ReBindData != null)
            {
                this.ReBindData(this);
            }
        }
    }
}
