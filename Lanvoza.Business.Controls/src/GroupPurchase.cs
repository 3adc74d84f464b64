/*
 * Lists group-buy products page by page. AttachChildControls finds the optional skin controls,
 * hooks the cut-down search's ReSearch and ReSet events, sets the page title, and calls
 * GetGroupPurchase on the first load. A ReSearch postback calls it again. GetGroupPurchase takes
 * the query from the search control or a new one, forces the group-buy auction type, and takes the
 * page index from the head pager. It then fetches one page of products and pushes the total count
 * into both pagers, the page-position displays and the count literals.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 团购列表控件
    /// </summary>
    [ParseChildren(true)]
    public class GroupPurchase : TemplatedWebControl
    {
        #region private fields
        /// <summary>
        /// Search form; when present, its Item supplies the query and its events trigger a
        /// re-search or a reset.
        /// </summary>
        private Common_CutdownSearch cutdownSearch;

        /// <summary>
        /// Page-position display above the list; it reads its page count and index from pagerHead.
        /// </summary>
        private CurrentPage currentPageHead;

        /// <summary>
        /// Page-position display below the list; it reads its page count and index from pagerFoot.
        /// </summary>
        private CurrentPage currentPageFoot;

        /// <summary>
        /// The head pager is the one whose PageIndex goes into the query; the foot pager only
        /// receives the total.
        /// </summary>
        private ASPNET.WebControls.Pager pagerHead;

        private ASPNET.WebControls.Pager pagerFoot;

        private Common_GoodsList_Group rptListItems;

        private Literal litCount;

        private Literal litPageSize;

        private Literal litTotalPages;

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs"/>。</param>
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "ProductBrowse/Skin-GroupPurchase.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            

            base.OnInit(e);
        }
        #endregion

        #region Events
        protected override void AttachChildControls()
        {
            cutdownSearch = (Common_CutdownSearch)FindControl("search_Common_CutdownSearch");
            rptListItems = (Common_GoodsList_Group)FindControl("list_Common_GoodsList_Group");
            currentPageHead = (CurrentPage)FindControl("currentPageHead");
            currentPageFoot = (CurrentPage)FindControl("currentPageFoot");
            pagerHead = (ASPNET.WebControls.Pager)FindControl("pagerHead");
            pagerFoot = (ASPNET.WebControls.Pager)FindControl("pagerFoot");
            litCount = (Literal)FindControl("litCount");
            litPageSize = (Literal)FindControl("litPageSize");
            litTotalPages = (Literal)FindControl("litTotalPages");


            if (cutdownSearch != null)
            {
                cutdownSearch.ReSearch += new Common_CutdownSearch.ReSearchEventHandler(cutdownSearch_ReSearch);
                cutdownSearch.ReSet += new Common_CutdownSearch.ResetEventHandler(cutdownSearch_ReSet);
            }

            // The title comes from the GroupPurchase resource key IDS_PageTitle and is added on
            // every request, postbacks included.
            PageTitle.AddSiteNameTitle(((string)HttpContext.GetGlobalResourceObject("GroupPurchase", "IDS_PageTitle")), HiContext.Current.Context);

            if (!Page.IsPostBack)
            {
                GetGroupPurchase();
            }
        }

        private void cutdownSearch_ReSearch(object sender, EventArgs e)
        {
            GetGroupPurchase();
        }

        private void cutdownSearch_ReSet(object sender, EventArgs e)
        {
            // Only resets the search control; the product list is not fetched again here.
            cutdownSearch.reSetSearch();
        }

        #endregion

        #region private Method
        /// <summary>
        /// 获取商品列表和相关信息
        /// </summary>
        private void GetGroupPurchase()
        { 
            ProductBrowseQuery query = null;
        
            if (cutdownSearch != null)
            {
                query = cutdownSearch.Item;
            }
            else
            {
                query = new ProductBrowseQuery();
            }
            
            // Set after the query is taken from the search control, so whatever the search holds,
            // only group-buy items are requested.
            query.AuctionType = AuctionType.GroupBy;

            // Without a head pager the query keeps the page index it already had.
            if (pagerHead != null)
                query.Page.PageIndex = pagerHead.PageIndex;

            RecordSet<int, ProductBrowseItem> products = new RecordSet<int, ProductBrowseItem>();
            
            products = BrowseWizard.GetGroupPurchaseProductLists(query);

            if (rptListItems != null)
            {
                rptListItems.DataSource = products.Items;
                rptListItems.DataBind();
            }
           
            if (pagerHead != null)
            {
                // Both pagers need the total before CalculateTotalPages is called on them below.
                pagerHead.TotalRecords = products.TotalRecords;
            }
            if (pagerFoot != null)
            {
                pagerFoot.TotalRecords = products.TotalRecords;
            }

            if (litCount != null)
                litCount.Text = products.TotalRecords.ToString();

            if (currentPageHead != null)
            {
                // This reads pagerHead, so a skin with currentPageHead must also contain
                // pagerHead.
                currentPageHead.TotalPages = pagerHead.CalculateTotalPages();
                currentPageHead.TotalRecords = products.TotalRecords;
                currentPageHead.PageIndex = pagerHead.PageIndex;
            }
            if (currentPageFoot != null)
            {
                currentPageFoot.TotalRecords = products.TotalRecords;
                // Likewise, currentPageFoot relies on pagerFoot being in the skin.
                currentPageFoot.TotalPages = pagerFoot.CalculateTotalPages();
                currentPageFoot.PageIndex = pagerFoot.PageIndex;
            }

            if (litTotalPages != null)
                litTotalPages.Text = pagerFoot.CalculateTotalPages().ToString();
        }
        #endregion
    }
}
