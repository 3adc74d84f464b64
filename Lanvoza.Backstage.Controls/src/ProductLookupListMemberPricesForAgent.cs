/*
 * Shows the per-rank prices of product lookup list items for the rank given by the rankId query
 * string, using three nested grids: products, then lookup lists through the ProductLookUpList
 * relation, then items through ProductLookUpListItem. Searching and paging rebind through
 * BindSearChProduct, which fetches one page from Sales.GetLookupListMemberPriceSettings sorted by
 * product name. Nothing in this class writes prices.
 */
using System;
using System.Data;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System.Web;
using System.Web.UI;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 分销商报价
    /// </summary>
    [PrivilegeCheckAttribute(Resource.ProductLookUpPrices)]
    [ParseChildren(true)]
    public class ProductLookupListMemberPricesForAgent : AdminFramedTemplatedWebControl
    {
        private GridView grdProducts;
        private ProductSearch productSearch;

        private Pager pager;
        private CurrentPage currentPage;
        private Label lblMemberRank;

        #region 重载方法
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-ProductLookupListMemberPricesForAgent.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdProducts = (GridView)this.FindControl("grdProducts");
            this.productSearch = (ProductSearch)this.FindControl("productSearch");

            this.pager = (Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.lblMemberRank = (Label)this.FindControl("lblMemberRank");

            // Handlers are attached again on every request because event subscriptions are not
            // carried between requests.
            grdProducts.RowCreated += new GridViewRowEventHandler(grdProducts_RowCreated);
            grdProducts.RowDataBound += new GridViewRowEventHandler(grdProducts_RowDataBound);
            productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(productSearch_ReSearch);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            // Only the first request binds; later requests rebuild the grids from view state,
            // which raises grdProducts_RowCreated again for each row.
            if (!Page.IsPostBack)
            {
                if (this.GetRankId == 0)
                {
                    // With no usable rankId (0) the request is redirected to the rank list page,
                    // passing 0 as the format argument.
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_KidMemberRanks", 0));
                }
                else
                {
                    this.lblMemberRank.Text = Lanvoza.Common.Member.GetMemberRank(this.GetRankId).Name.ToString();
                    BindSearChProduct();
                }
            }
        }
        #endregion

        #region 绑定事件及方法
        /// <summary>
        /// Wires the nested grid's RowDataBound on each created data row, so binding the outer grid
        /// cascades into the option and item grids.
        /// </summary>
        protected void grdProducts_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProductOptions = (GridView)e.Row.FindControl("grdProductOptions");
                grdProductOptions.RowDataBound += new GridViewRowEventHandler(grdProductOptions_RowDataBound);
            }
        }

        void grdProducts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProductOptions = (GridView)e.Row.FindControl("grdProductOptions");
                DataRowView rowView = (DataRowView)e.Row.DataItem;
                // Uses the ProductLookUpList relation of the returned DataSet to pick this
                // product's lookup lists.
                DataView detailView = rowView.CreateChildView("ProductLookUpList");
                grdProductOptions.DataSource = detailView;
                grdProductOptions.DataBind();
            }
        }

        protected void grdProductOptions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProductOptions = (GridView)sender;
                GridView grdProductOptionsItem = (GridView)e.Row.FindControl("grdProductOptionsItem");

                DataRowView rowView = (DataRowView)e.Row.DataItem;
                // The ProductLookUpListItem relation narrows the items to the lookup list of this
                // row.
                DataView detailView = rowView.CreateChildView("ProductLookUpListItem");
                grdProductOptionsItem.DataSource = detailView;
                grdProductOptionsItem.DataBind();
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindSearChProduct();
        }

        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search goes back to the first page before rebinding.
            this.pager.PageIndex = 0;
            BindSearChProduct();
        }

        private void BindSearChProduct()
        {
            ProductQuery query = this.productSearch.Item;

            query.AuctionType = Lanvoza.Common.AuctionType.None;
            query.Page.IsCount = true;
            query.Page.PageIndex = pager.PageIndex;
            pager.PageSize = query.Page.PageSize;
            // Sort is fixed to product name ascending on each bind, replacing any sort the search
            // control put on the query.
            query.Page.SortBy="ProductName";
            query.Page.SortOrder = "ASC";
            ProductLookupListPriceSet productList = Lanvoza.Common.Sales.GetLookupListMemberPriceSettings(GetRankId, query);

            grdProducts.DataSource = productList.PriceDataSet.Tables["Products"];
            grdProducts.DataBind();

            pager.TotalRecords = currentPage.TotalRecords = productList.TotalRecords;
            // The page count is taken only after the pager has this bind's PageSize and
            // TotalRecords.
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
        }
        #endregion

        #region 介绍属性
        protected int GetRankId
        {
            get
            {
                // Query string rankId as an integer, with 0 as SafeInt's second argument; 0
                // triggers the redirect above.
                return Globals.SafeInt(Page.Request.QueryString["rankId"], 0);
            }
        }
        #endregion
    }
}
