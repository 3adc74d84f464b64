/*
 * Lists panic-buying products one page at a time. GetPanicBuying builds a ProductBrowseQuery from
 * the cut-down search control, or a blank query, then forces the auction type and takes the page
 * index from the head pager. It binds the returned RecordSet's items and spreads its total count
 * to both pagers, both page indicators, the count literals and a formatted result summary. The
 * list is built on first load and whenever the search control raises ReSearch; ReSet only clears
 * the search.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    [ParseChildren(true)]
    public class PanicBuying : TemplatedWebControl
    {
        private Common_GoodsList_Panic rptListItems;
        private Common_CutdownSearch cutdownSearch;
        /// <summary>
        /// The summary literal is formatted from the foot page indicator, so the summary needs
        /// currentPageFoot in the skin as well.
        /// </summary>
        private Common_Search_CountPageResult litSearchResultPage;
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
                this.ExternalSkinFileName = "ProductBrowse/Skin-PanicBuying.ascx";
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
            this.litSearchResultPage = (Common_Search_CountPageResult)this.FindControl("lit_Common_Search_CountPageResult");
            this.rptListItems = (Common_GoodsList_Panic)this.FindControl("list_Common_GoodsList_Panic");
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
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("PanicBuying", "IDS_PageTitle"), HiContext.Current.Context);
            // On postbacks the list is rebuilt only through ReSearch.
            if (!Page.IsPostBack)
            {
                this.GetPanicBuying();
            }
        }

        private void cutdownSearch_ReSearch(object sender, EventArgs e)
        {
            this.GetPanicBuying();
        }
        private void cutdownSearch_ReSet(object sender, EventArgs e)
        {
            this.cutdownSearch.reSetSearch();
        }
        private void GetPanicBuying()
        {

            ProductBrowseQuery query = null;
            if (this.cutdownSearch != null)
            {
                // The search control's query carries the visitor's filters; AuctionType is
                // overwritten next.
                query = this.cutdownSearch.Item;
            }
            else
            {
                query = new ProductBrowseQuery();
            }
            query.AuctionType = AuctionType.PanicBuying;
            if (this.pagerHead != null)
            {
                // Only the head pager's index selects the page that is fetched.
                query.Page.PageIndex = this.pagerHead.PageIndex;
            }
            // The new RecordSet is replaced at once by the lookup's result.
            RecordSet<int, ProductBrowseItem> products = new RecordSet<int, ProductBrowseItem>();
            products = BrowseWizard.GetPanicBuyingProductLists(query);
            if (this.rptListItems != null)
            {
                this.rptListItems.DataSource = products.Items;
                this.rptListItems.DataBind();
            }
           
            if (this.pagerHead != null)
            {
                // Each pager gets the total before its page indicator calls CalculateTotalPages on
                // it.
                this.pagerHead.TotalRecords = products.TotalRecords;
            }
            if (this.currentPageHead != null)
            {
                this.currentPageHead.TotalRecords = products.TotalRecords;
                this.currentPageHead.TotalPages = this.pagerHead.CalculateTotalPages();
                this.currentPageHead.PageIndex = this.pagerHead.PageIndex;
            }

            if (this.pagerFoot != null)
            {
                this.pagerFoot.TotalRecords = products.TotalRecords;
            }
            if (this.currentPageFoot != null)
            {
                this.currentPageFoot.TotalRecords = products.TotalRecords;
                // The foot indicator's page count and index come from the foot pager; these values
                // feed the summary text below.
                this.currentPageFoot.TotalPages = this.pagerFoot.CalculateTotalPages();
                this.currentPageFoot.PageIndex = this.pagerFoot.PageIndex;
            }

           //总数
            if (this.litCount != null)
            {
                this.litCount.Text = products.TotalRecords.ToString();
            }

            //总页数
            if (this.litTotalPages != null)
            {
                // The total-pages literal is computed from the foot pager.
                this.litTotalPages.Text = this.pagerFoot.CalculateTotalPages().ToString();
            }
            //搜索(共记录)
            if (this.litSearchResultPage != null)
            {
                // Format arguments: {0} total records, {1} query page size, {2} and {3} the foot
                // indicator's total pages and page index; for example, 45 records with page size
                // 20 pass 45 and 20 as the first two.
                this.litSearchResultPage.Text = string.Format((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Label_SearchResultPage"), products.TotalRecords, query.Page.PageSize, this.currentPageFoot.TotalPages, this.currentPageFoot.PageIndex);
            }
        }
    }
}
