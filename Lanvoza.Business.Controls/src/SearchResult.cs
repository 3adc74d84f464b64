/*
 * Shows a paged, sortable product list built from the query string. AttachChildControls finds
 * optional skin controls and wires their events on every request, but binds only on first load;
 * later binds come from the sort buttons and the pager. BindSearch asks GetDataSourt for one page
 * of results. GetDataSourt builds that page from the pager index, the list's page size, sort
 * choices kept in ViewState, and the keyword, category, price, attribute and search-type values
 * read by the public properties. The filter control does not rebind: its events redirect to a
 * rebuilt search URL, so the new filter arrives as query string on the next request.
 */
namespace Lanvoza.Business.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.Common;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.UI;
    using System.Web.Security;
    using System.Globalization;
    using Lanvoza.Business;

    [ParseChildren(true)]
    public class SearchResult : TemplatedWebControl
    {
        private Common_GoodsList_Search rptProducts;
        /// <summary>
        /// Mirrors the pager's totals and index for display; BindSearch fills it only when the
        /// pager is also present.
        /// </summary>
        private CurrentPage currentPage;
        private ASPNET.WebControls.Pager pager;
        private Common_Search_CountResult lblSearchResult;
        private Common_Search_SortPrice btnSortPrice;
        private Common_Search_SortTime btnSortTime;

        private Common_Search_CountPageResult litSearchResultPage;
        private Common_CutdownSearch cutdownSearch;
       

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-SearchResult.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.rptProducts = (Common_GoodsList_Search)this.FindControl("list_" + "Common_GoodsList_Search");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.lblSearchResult = (Common_Search_CountResult)this.FindControl("lit_" + "Common_Search_CountResult");
            this.btnSortPrice = (Common_Search_SortPrice)this.FindControl("btn_" + "Common_Search_SortPrice");
            this.btnSortTime = (Common_Search_SortTime)this.FindControl("btn_" + "Common_Search_SortTime");
            this.litSearchResultPage = (Common_Search_CountPageResult)this.FindControl("lit_" + "Common_Search_CountPageResult");
            this.cutdownSearch = (Common_CutdownSearch)this.FindControl("search_" + "Common_CutdownSearch");
            // Every child control is optional, so each handler is attached only when its control
            // was found.
            if (this.cutdownSearch != null)
            {
                this.cutdownSearch.ReSearch += new Common_CutdownSearch.ReSearchEventHandler(this.cutdownSearch_ReSearch);
                this.cutdownSearch.ReSet += new Common_CutdownSearch.ResetEventHandler(this.cutdownSearch_ReSet);
            }
            if (this.btnSortPrice != null)
            {
                // Both sort buttons raise the same delegate type,
                // Common_Search_SortTime.SortingHandler, with a direction and a column name.
                this.btnSortPrice.Sorting += new Common_Search_SortTime.SortingHandler(this.btnSortPrice_Sorting);
            }
            if (this.btnSortTime != null)
            {
                this.btnSortTime.Sorting += new Common_Search_SortTime.SortingHandler(this.btnSortTime_Sorting);
            }
            if (this.pager != null)
            {
                this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            }
            // Binding runs on first load only; postbacks rebind from the sort and pager handlers.
            if (!Page.IsPostBack)
            {
                //页面标题
                PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_PageTitle"), HiContext.Current.Context);
                this.BindSearch();
            }
        }

        private void cutdownSearch_ReSearch(object sender, EventArgs e)
        {
            // Rebuilds the URL from the filter control. Keywords come from the control, category
            // and attribute string from this request, and price and search type are appended.
            // Query-string keys are case-insensitive, so "minPrice" is read back by MinPrice.
            ProductBrowseQuery query = cutdownSearch.Item;
            // Both fragments start empty, so a filter value that is not set adds nothing to the
            // URL.
            string priceStr = string.Empty;
            string productSearchType = string.Empty;
            if (!string.IsNullOrEmpty(query.ProductSearchType))
            {
                productSearchType = "&" + string.Format("ProductSearchType={0}", query.ProductSearchType);
            }
            if (query.MinSalePrice != null)
            {
                // The invariant culture writes "." as the decimal point, e.g. 12.5 becomes
                // "&minPrice=12.5", which MinPrice parses back with the same culture.
                priceStr = "&" + string.Format(CultureInfo.InvariantCulture, "minPrice={0}", query.MinSalePrice.Value);
            }
            if (query.MaxSalePrice != null)
            {
                // Appended to whatever priceStr holds, so with only a maximum set the fragment
                // starts "&maxprice=".
                priceStr = priceStr + "&" + string.Format(CultureInfo.InvariantCulture, "maxprice={0}", query.MaxSalePrice.Value);
            }
            // The route values are passed as keywords, category and attribute string, in that
            // order; the price and search-type fragments are then added as plain query text.
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultAttribute", new object[] { this.cutdownSearch.KeyWords, this.CategoryId, this.ValueStr }) + priceStr + productSearchType);
            
        }

        private void cutdownSearch_ReSet(object sender, EventArgs e)
        {
            // Clears keywords, price and search type while keeping the category and the attribute
            // filter.
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultAttribute", new object[] { "", CategoryId, ValueStr }));
        }

        private void btnSortTime_Sorting(string sortOrder, string sortOrderBy)
        {
            // Both sort buttons share SortBy but keep separate direction keys, so switching back
            // restores that column's last direction.
            this.ViewState["SortBy"] = sortOrderBy;
            this.ViewState["SortOrderByDate"] = sortOrder;
            this.BindSearch();
        }

        /// <summary>
        /// Writes the price direction that GetDataSourt reads whenever SortBy is anything other
        /// than "AddedDate".
        /// </summary>
        private void btnSortPrice_Sorting(string sortOrder, string sortOrderBy)
        {
            this.ViewState["SortBy"] = sortOrderBy;
            this.ViewState["SortOrderByPrice"] = sortOrder;
            this.BindSearch();
        }

        /// <summary>
        /// Runs one query per call and pushes its result to the list, the pager, the page display
        /// and both labels; first load, both sort handlers and the pager all come through here.
        /// </summary>
        private void BindSearch()
        {
            RecordSet<int, ProductBrowseItem> dataSourt = this.GetDataSourt();
            if (this.rptProducts != null)
            {
                this.rptProducts.DataSource = dataSourt.Items;
                this.rptProducts.DataBind();
            }
            if ((this.pager != null) && (this.currentPage != null))
            {
                if (this.rptProducts != null)
                {
                    // PageSize and TotalRecords are both assigned before CalculateTotalPages, so
                    // the page count matches this result.
                    this.pager.PageSize = this.rptProducts.PageSize;
                }
                // One total feeds both the pager and the page display, so their counts cannot
                // differ for this bind.
                this.pager.TotalRecords = this.currentPage.TotalRecords = dataSourt.TotalRecords;
                this.currentPage.TotalPages = this.pager.CalculateTotalPages();
                // The index is copied from the pager, which GetDataSourt also used for the query.
                this.currentPage.PageIndex = this.pager.PageIndex;
            }
            if (this.lblSearchResult != null)
            {
                // The label has three forms: keywords, then an attribute string, then neither; the
                // first two share one format taking a count and a text.
                if (!string.IsNullOrEmpty(Page.Request.QueryString["keywords"]))
                {
                    // The raw keywords are HTML-encoded before they go into the label.
                    this.lblSearchResult.Text = string.Format((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Label_SearchResult"), dataSourt.TotalRecords, Globals.HtmlEncode(Page.Request.QueryString["keywords"].ToString()));
                }
                else if (!string.IsNullOrEmpty(ValueStr))
                {
                    // Builds the label text from the attribute string. "12:Red|15:Large|" splits
                    // into three pieces, and the last piece is never read, giving "Red,Large". A
                    // pair counts only when "|" follows it, pieces without a numeric prefix before
                    // ":" are skipped, and with no "|" at all the text stays empty.
                    string attributeValues = string.Empty;
                    string[] strSplit = null;
                    strSplit = ValueStr.Split('|');
                    if (strSplit.Length > 1)
                    {
                        int j = 0;
                        for (int i = 0; i < strSplit.Length - 1; i++)
                        {
                            int attributeId = 0;
                            // attributeId is parsed only to test that the prefix is a whole
                            // number; its value is not used.
                            if (strSplit[i].IndexOf(":") != -1 && int.TryParse(strSplit[i].Substring(0, strSplit[i].IndexOf(":")), out attributeId))
                            {
                                if (j == 0)
                                {
                                    attributeValues += strSplit[i].Substring(strSplit[i].IndexOf(":") + 1).Trim();
                                    j = 1;
                                }
                                else
                                {
                                    attributeValues = attributeValues + "," + strSplit[i].Substring(strSplit[i].IndexOf(":") + 1).Trim();
                                }
                            }
                        }
                    }
                    this.lblSearchResult.Text = string.Format((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Label_SearchResult"), dataSourt.TotalRecords, attributeValues);
                }
                else
                {
                    // This format takes the count alone.
                    this.lblSearchResult.Text = string.Format((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Label_SearchResult1"), dataSourt.TotalRecords);
                }
            }
            if (this.litSearchResultPage != null)
            {
                // rptProducts and currentPage are dereferenced here without null checks, so a skin
                // with this label needs both. Format arguments are total records, page size, total
                // pages and page index.
                this.litSearchResultPage.Text = string.Format((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Label_SearchResultPage"), dataSourt.TotalRecords, this.rptProducts.PageSize, this.currentPage.TotalPages, this.currentPage.PageIndex);
            }
        }

        /// <summary>
        /// Rebinds after a page change; GetDataSourt then reads the pager's new PageIndex.
        /// </summary>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearch();
        }

        /// <summary>
        /// A present value goes through Globals.SafeInt with 0 as its fallback.
        /// </summary>
        public int? CategoryId
        {
            get
            {
                // Absent or empty gives null, which leaves the category unset in the query.
                if (!string.IsNullOrEmpty(Page.Request.QueryString["categoryId"]))
                {
                    return new int?(Globals.SafeInt(Page.Request.QueryString["categoryId"], 0));
                }
                return null;
            }
        }

        public string ValueStr
        {
            get
            {
                if (Page.Request.QueryString["valueStr"] != null)
                {
                    // HTML-encoded before it reaches the query and the result label; absent gives
                    // an empty string.
                    return Globals.HtmlEncode(Page.Request.QueryString["valueStr"].ToString());
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// decimal.Parse throws on text that is not a number, so a malformed "minprice" makes the
        /// request fail.
        /// </summary>
        public decimal? MinPrice
        {
            get
            {
                if ((Page.Request.QueryString["minprice"] != null) && !string.IsNullOrEmpty(Page.Request.QueryString["minprice"]))
                {
                    // Parsed with the invariant culture, so "12.50" means 12.50 on any server.
                    return new decimal?(decimal.Parse(Page.Request.QueryString["minprice"].ToString(), CultureInfo.InvariantCulture));
                }
                return null;
            }
        }

        /// <summary>
        /// Same rules as MinPrice, read from "maxprice".
        /// </summary>
        public decimal? MaxPrice
        {
            get
            {
                if ((Page.Request.QueryString["maxprice"] != null) && !string.IsNullOrEmpty(Page.Request.QueryString["maxprice"]))
                {
                    return new decimal?(decimal.Parse(Page.Request.QueryString["maxprice"].ToString(), CultureInfo.InvariantCulture));
                }
                return null;
            }
        }

        /// <summary>
        /// Absent or empty gives an empty string; any other value is HTML-encoded before it reaches
        /// the query.
        /// </summary>
        public string ProductSearchType
        {
            get
            {
                if ((Page.Request.QueryString["ProductSearchType"] != null) && !string.IsNullOrEmpty(Page.Request.QueryString["ProductSearchType"]))
                {
                    return Globals.HtmlEncode(Page.Request.QueryString["ProductSearchType"].ToString());
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds the browse query for the current request. When the pager or the product list is
        /// missing, the matching Pagination field keeps its default value.
        /// </summary>
        private RecordSet<int, Lanvoza.Common.ProductBrowseItem> GetDataSourt()
        {
            Pagination page = new Pagination();
            if (this.pager != null)
            {
                page.PageIndex = this.pager.PageIndex;
            }
            if (this.rptProducts != null)
            {
                page.PageSize = this.rptProducts.PageSize;
            }
            // ViewState keeps these keys across postbacks, so after the first bind the last sort
            // chosen is kept.
            if (this.ViewState["SortBy"] == null)
            {
                // The first bind defaults to added date, ascending.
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
                // Any SortBy other than "AddedDate" takes its direction from SortOrderByPrice.
                page.SortOrder = this.ViewState["SortOrderByPrice"].ToString();
            }
            string[] arrKeywords = null;
            // The separator is a single character because it is passed to Split as a char array.
            string keywordSeparator = "$";
            IList<string> keywords = new List<string>();
            if (!string.IsNullOrEmpty(Page.Request.QueryString["keywords"]))
            {
                // Whitespace runs become "$" before splitting, so " red  shoe " yields "red" and
                // "shoe". A typed "$" also splits, and empty pieces such as those from "a$$b" are
                // dropped.
                arrKeywords = Regex.Replace(Page.Request.QueryString["keywords"].ToString().Trim(), "\\s+", keywordSeparator).Split(keywordSeparator.ToCharArray());
                foreach (string keyword in arrKeywords)
                {
                    if (!string.IsNullOrEmpty(keyword))
                    {
                        keywords.Add(keyword);
                    }
                }
            }
            // Product type, auction type, Upselling and the empty SKU are fixed; only the other
            // fields come from the request.
            ProductBrowseQuery query = new ProductBrowseQuery
            {
                Page = page,
                Keywords = keywords,
                SKU = string.Empty,
                CategoryId = this.CategoryId,
                ProductType = ProductType.All,
                AuctionType = AuctionType.WholeSaleType,
                MinSalePrice = this.MinPrice,
                MaxSalePrice = this.MaxPrice,
                Upselling = true,
                ValueStr = ValueStr,
                ProductSearchType = ProductSearchType
            };
            // The record set's Items fill the product list and its TotalRecords drives the pager
            // and both labels in BindSearch.
            return BrowseWizard.GetBrowseList(query);
        }
    }
}
