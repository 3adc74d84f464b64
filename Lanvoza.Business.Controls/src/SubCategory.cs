/*
 * Lists products of the category given by the categoryId query value, with paging, sorting and a
 * refine-search box. OnInit chooses the skin, and AttachChildControls finds the optional child
 * controls, records a browse-history entry, wires the events and, on first load only, applies the
 * category's meta tags, title and notes before binding. BindSearch builds the product query from
 * the pager index, the list's page size, the sort kept in ViewState and the CategoryId property,
 * then fills the list, pager and result text. Refine and reset leave the page by redirecting to a
 * search or category URL instead of rebinding.
 */
using Lanvoza.Commodities.Utilities;
using System;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 分类销售列表
    /// </summary>
    [ParseChildren(true)]
    public class SubCategory : TemplatedWebControl
    {
        private Common_GoodsList_Search rptProduct;
        private CurrentPage currentPage;
        private ASPNET.WebControls.Pager pager;
        private Common_Search_CountPageResult litCategoryProductResult;

        private Common_Search_LeadBuy litLeadBuy;
        private Common_CutdownSearch cutdownSearch;
        private Common_Search_SortPrice btnSortPrice;
        private Common_Search_SortTime btnSortTime;
        private Common_GoodsList_Browsed browsedProduct;
        protected override void OnInit(EventArgs e)
        {
            // With no SkinName set, the default subcategory skin file is loaded.
            if (this.SkinName == null)
            {
                ExternalSkinFileName = "Skin-SubCategory.ascx";
            }
            else
            {
                ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }



        protected override void AttachChildControls()
        {
            // Each child control is optional; code below checks a control for null before using
            // it.
            this.rptProduct = ((Common_GoodsList_Search)(this.FindControl("list_Common_GoodsList_Search")));





            this.currentPage = ((CurrentPage)(this.FindControl("currentPage")));
            this.pager = ((ASPNET.WebControls.Pager)(this.FindControl("pager")));

            this.litCategoryProductResult = ((Common_Search_CountPageResult)(this.FindControl("lit_Common_Search_CountPageResult")));

            litLeadBuy = ((Common_Search_LeadBuy)(this.FindControl("lit_Common_Search_LeadBuy")));
            cutdownSearch = ((Common_CutdownSearch)(this.FindControl("search_Common_CutdownSearch")));
            btnSortPrice = ((Common_Search_SortPrice)(this.FindControl("btn_Common_Search_SortPrice")));
            btnSortTime = ((Common_Search_SortTime)(this.FindControl("btn_Common_Search_SortTime")));
            browsedProduct = ((Common_GoodsList_Browsed)(this.FindControl("rpt_Common_GoodsList_Browsed")));
            if (browsedProduct != null)
            {
                // The browse-history entry is given the viewed list's MaxNum as its Length before
                // being passed to HiEvents.ViewProduct.
                ProductBrowseItem browseHistory = new ProductBrowseItem();
                browseHistory.Length = browsedProduct.MaxNum;
                 HiEvents.ViewProduct(browseHistory);
            }
            if (cutdownSearch != null)
            {
                // Refine and reset searches leave this page by redirect instead of rebinding in
                // place.
                this.cutdownSearch.ReSearch += new Common_CutdownSearch.ReSearchEventHandler(cutdownSearch_ReSearch);
                this.cutdownSearch.ReSet += new Common_CutdownSearch.ResetEventHandler(cutdownSearch_ReSet);
            }
            if (pager != null)
            {

                this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            }

            if (btnSortPrice != null)
            {
                // Both sort buttons write the shared SortBy key but keep their own order key,
                // which BindSearch picks by the SortBy value.
                this.btnSortPrice.Sorting += new Common_Search_SortTime.SortingHandler(btnSortPrice_Sorting);
            }
            if (btnSortTime != null)
            {
                this.btnSortTime.Sorting += new Common_Search_SortTime.SortingHandler(btnSortTime_Sorting);
            }
            if (this.pager != null)
            {
                this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            }
            if (!this.Page.IsPostBack)
            {


                if (this.Page.Request.QueryString["categoryId"] != null)
                {
                    // A value that is not a number falls back to 0, which the positive check
                    // rejects, so no meta tags or title are set.
                    int categoryId = Globals.SafeInt(this.Page.Request.QueryString["categoryId"].ToString(), 0);
                    if (categoryId > 0)
                    {
                        CategoryInfo categoryInfo = ProductCatalog.GetCategory(categoryId);
                        if (categoryInfo != null)
                        {
                            if (!string.IsNullOrEmpty(categoryInfo.Meta_Keywords))
                            {
                                MetaTags.AddMetaKeywords(categoryInfo.Meta_Keywords, HiContext.Current.Context);

                            }
                            if (!string.IsNullOrEmpty(categoryInfo.Meta_Description))
                            {
                                MetaTags.AddMetaDescription(categoryInfo.Meta_Description, HiContext.Current.Context);

                            }
                            if (!string.IsNullOrEmpty(categoryInfo.Name))
                            {
                                PageTitle.AddSiteNameTitle(categoryInfo.Name, HiContext.Current.Context);

                            }
                            if (litLeadBuy != null)
                            {
                                litLeadBuy.Text = categoryInfo.Notes;
                            }
                        }
                    }
                }
                // BindSearch uses the product list, the pager and the current-page control without
                // null checks, so it runs only when all three exist.
                if (rptProduct != null && currentPage != null && pager != null)
                {

                    this.BindSearch();
                }
            }
        }
        #region 事件
        void cutdownSearch_ReSearch(object sender, EventArgs e)
        {
            ProductBrowseQuery query = cutdownSearch.Item;
            string strParamet = string.Empty;
            if (query.MinSalePrice != null)
            {
                // Invariant culture keeps the decimal point as '.' in the URL whatever the
                // request's culture.
                strParamet += "&" + string.Format(System.Globalization.CultureInfo.InvariantCulture, "minPrice={0}", query.MinSalePrice.Value);
            }
            if (query.MaxSalePrice != null)
            {
                strParamet += "&" + string.Format(System.Globalization.CultureInfo.InvariantCulture, "maxprice={0}", query.MaxSalePrice.Value);
            }


            // Keywords and the validated category id fill the search URL, and the price bounds are
            // appended after it.
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultParamet", new object[] { cutdownSearch.KeyWords, this.CategoryId }) + strParamet);

        }

        void cutdownSearch_ReSet(object sender, EventArgs e)
        {

            int categoryId = 0;
            if (this.Page.Request.QueryString["categoryId"] != null)
            {
                // A missing categoryId resets to category 0.
                categoryId = Globals.SafeInt(this.Page.Request.QueryString["categoryId"], 0);
            }
            Page.Response.Redirect(Globals.GetSiteUrls().SubCategory(categoryId, Page.Request.QueryString["rewrite"]));
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearch();
        }

        void btnSortTime_Sorting(string sortOrder, string sortOrderBy)
        {
            // Setting SortBy to the time button's value makes BindSearch read SortOrderByDate.
            this.ViewState["SortBy"] = sortOrderBy;
            this.ViewState["SortOrderByDate"] = sortOrder;
            this.BindSearch();
        }

        void btnSortPrice_Sorting(string sortOrder, string sortOrderBy)
        {
            // After this, BindSearch reads SortOrderByPrice whenever SortBy differs from
            // "AddedDate".
            this.ViewState["SortBy"] = sortOrderBy;
            this.ViewState["SortOrderByPrice"] = sortOrder;
            this.BindSearch();
        }
        #endregion

        private void BindSearch()
        {
            Pagination page = new Pagination();
            page.IsCount = true;
            page.PageIndex = this.pager.PageIndex;
            page.PageSize = this.rptProduct.PageSize;

            // On the first bind nothing is stored yet, so products sort by AddedDate ascending.
            if (this.ViewState["SortBy"] == null)
            {
                this.ViewState["SortBy"] = "AddedDate";
                this.ViewState["SortOrderByDate"] = "ASC";
            }
            page.SortBy = this.ViewState["SortBy"].ToString();
            if (this.ViewState["SortBy"].ToString() == "AddedDate")
            {
                page.SortOrder = this.ViewState["SortOrderByDate"].ToString();
            }
            else
            {
                // This branch needs SortOrderByPrice to be stored already, which only the price
                // sort handler does.
                page.SortOrder = this.ViewState["SortOrderByPrice"].ToString();
            }
            int? brandId = null;
            ProductBrowseQuery query = new ProductBrowseQuery();
            query.Page = page;
            query.SKU = string.Empty;
            // CategoryId is null when the query value is missing or names no category.
            query.CategoryId = this.CategoryId;
            query.BrandId = brandId;
            // Product type, auction type and upselling are fixed filters for this list, and the
            // brand is always left unset.
            query.ProductType = ProductType.Imalevel;
            query.AuctionType = AuctionType.ProductRecommend;
            query.Upselling = true;
            RecordSet<int, ProductBrowseItem> list = BrowseWizard.GetBrowseList(query);
            this.rptProduct.DataSource = list.Items;
            this.rptProduct.DataBind();
            // Page size and total records must be set before CalculateTotalPages, which works from
            // them.
            this.pager.PageSize = this.rptProduct.PageSize;
            this.pager.TotalRecords = this.currentPage.TotalRecords = list.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
            if (this.litCategoryProductResult != null)
            {

                // The resource text gets, in order, total records, page size, total pages and the
                // current page index.
                this.litCategoryProductResult.Text = string.Format((string)HttpContext.GetGlobalResourceObject("SubCategory", "IDS_Label_CategoryProductResult"), list.TotalRecords, this.rptProduct.PageSize, this.currentPage.TotalPages, this.currentPage.PageIndex);
            }
        }

        /// <summary>
        /// 选中的分类编号
        /// </summary>
        public int? CategoryId
        {
            get
            {
                // The id counts only when the query value is present, non-empty and ProductCatalog
                // finds a category for it; otherwise null is returned.
                if (this.Page.Request.QueryString["categoryId"] != null && !string.IsNullOrEmpty(this.Page.Request.QueryString["categoryId"]) && (ProductCatalog.GetCategory(Globals.SafeInt(this.Page.Request.QueryString["categoryId"], 0)) != null))
                {
                    return new int?(Globals.SafeInt(this.Page.Request.QueryString["categoryId"], 0));
                }

                return null;
            }
        }


    }
}
