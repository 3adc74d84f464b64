/*
 * Lists package-sale products one page at a time. GetPackageSales builds a ProductBrowseQuery from
 * the cut-down search control, or a blank query when the skin has none. It then forces the auction
 * type, takes the page index from the head pager and binds the returned DataSet. The total record
 * count is passed to both pagers, both page indicators and the count literals. The list is built
 * on first load and whenever the search control raises ReSearch; ReSet only clears the search
 * control.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

   [ParseChildren(true)]
    public class PackageSales : TemplatedWebControl
    { 
        /// <summary>
        /// Every control below is optional in the skin and is looked up by ID in
        /// AttachChildControls.
        /// </summary>
        private Common_GoodsList_Package rptListItems;
        private Common_CutdownSearch cutdownSearch;
 
        private CurrentPage currentPageHead;
        private CurrentPage currentPageFoot;
 
        private ASPNET.WebControls.Pager pagerHead;
        private ASPNET.WebControls.Pager pagerFoot;
  
        private Literal litCount;
        private Literal litPageSize;
        private Literal litTotalPages;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "ProductBrowse/Skin-PackageSales.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.cutdownSearch = (Common_CutdownSearch)this.FindControl("search_Common_CutdownSearch");
            this.rptListItems = (Common_GoodsList_Package)this.FindControl("list_Common_GoodsList_Package");
            this.currentPageHead = (CurrentPage)this.FindControl("currentPageHead");
            this.currentPageFoot = (CurrentPage)this.FindControl("currentPageFoot");
            this.pagerHead = (ASPNET.WebControls.Pager)this.FindControl("pagerHead");
            this.pagerFoot = (ASPNET.WebControls.Pager)this.FindControl("pagerFoot");

            this.litCount = (Literal)this.FindControl("litCount");
            this.litPageSize = (Literal)this.FindControl("litPageSize");
            this.litTotalPages = (Literal)this.FindControl("litTotalPages");
            if (this.cutdownSearch != null)
            {
                // The search handlers are attached on every request so the events fire during
                // postbacks.
                this.cutdownSearch.ReSearch += new Common_CutdownSearch.ReSearchEventHandler(cutdownSearch_ReSearch);
                this.cutdownSearch.ReSet += new Common_CutdownSearch.ResetEventHandler(cutdownSearch_ReSet);
            }
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("PackageSales", "IDS_PageTitle"), HiContext.Current.Context);
            // On postbacks the list is rebuilt only through ReSearch, not here.
            if (!Page.IsPostBack)
            {
                this.GetPackageSales();
            }
           
        }
        private void cutdownSearch_ReSearch(object sender, EventArgs e)
        {
            this.GetPackageSales();
        }

        private void cutdownSearch_ReSet(object sender, EventArgs e)
        {
            this.cutdownSearch.reSetSearch();
        }


        private void GetPackageSales()
        {

            ProductBrowseQuery query =null;
            if (this.cutdownSearch != null)
            {
                // The search control's query carries the visitor's filters; AuctionType is
                // overwritten next whatever the search set.
                query = this.cutdownSearch.Item;
            }
            else
            {
                query = new ProductBrowseQuery();
            }
            query.AuctionType = AuctionType.PackageSales;
            if (this.pagerHead != null)
            {
                // Only the head pager's index selects the page; the foot pager's index is not read
                // here.
                query.Page.PageIndex = this.pagerHead.PageIndex;
            }
            // A null DataSet returns at once, leaving the list and counters as they were.
            DataSet dataSet = BrowseWizard.GetPackageSalesProductLists(query);
            if (dataSet == null)
            {
                return;
            }
            // Table 2 holds the total count in its first cell and table 0 holds the rows for the
            // page; table 1 is not read here.
            DataTable countTable = dataSet.Tables[2];
            DataTable itemsTable = dataSet.Tables[0];
            if (this.rptListItems != null)
            {
                this.rptListItems.DataSource = itemsTable;
                this.rptListItems.DataBind();
            }
            // The unboxing cast needs the cell to hold an Int32, so a count of another numeric
            // type would throw InvalidCastException.
            int totalRecords = (int)countTable.Rows[0][0];
           
            if (this.pagerHead != null)
            {
                // Both pagers get the total before the page indicators below ask them for
                // CalculateTotalPages.
                this.pagerHead.TotalRecords = totalRecords;
            }
            if (this.pagerFoot != null)
            {
                this.pagerFoot.TotalRecords = totalRecords;
            }
            //总数
            if (this.litCount != null)
            {
                this.litCount.Text = totalRecords.ToString();
            }
          
            if (this.currentPageHead != null)
            {
                // The head indicator's page count and index come from the head pager, and the foot
                // indicator's from the foot pager.
                this.currentPageHead.TotalPages = this.pagerHead.CalculateTotalPages();
                this.currentPageHead.PageIndex = this.pagerHead.PageIndex;
                this.currentPageHead.TotalRecords = totalRecords;
            }
            if (this.currentPageFoot != null)
            {
                this.currentPageFoot.TotalPages = this.pagerFoot.CalculateTotalPages();
                this.currentPageFoot.PageIndex = this.pagerFoot.PageIndex;
                this.currentPageFoot.TotalRecords = totalRecords;
            }

            //总页数
            if (this.litTotalPages != null)
            {
                // The total-pages literal is computed from the foot pager.
                this.litTotalPages.Text = this.pagerFoot.CalculateTotalPages().ToString();
            }
        }
    }
}
