/*
 * Shows, read-only, one page of searched products for the price template named by the templetId
 * query value, with each product's lookup lists and each list's items. The first request fills the
 * template label and calls BindSearChProduct, which queries one page and binds the outer grid.
 * Binding each outer row binds its lists grid, whose row binding in turn binds that list's items
 * grid. Search and pager events rebind through the same method. The pager holds the page state
 * they share, and currentPage copies it for display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// Same nested product, list and item grids as SetPLLTempletPrices, but without a save button
    /// or checkbox script.
    /// </summary>
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.ProductAttribute)]
    public class SetPLLTempletPricesForAgent : AdminFramedTemplatedWebControl
    {
        #region Web 窗体控件声明
        private GridView grdProducts;
        private ASPNET.WebControls.Pager pager;
        private Lanvoza.Web.Controls.CurrentPage currentPage;

        private System.Web.UI.WebControls.Label lblPriceTemplet;
        private ProductSearch productSearch;
        #endregion

        protected override void OnInit(System.EventArgs e)
        {
            // A null SkinName falls back to the default skin file. Any other value is used as the
            // skin path.
            if (this.SkinName == null)
                this.ExternalSkinFileName = "Admin/Sales/Skin-SetPLLTempletPricesForAgent.ascx";
            else
                this.ExternalSkinFileName = this.SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // The skin must supply each of these IDs with these control types. The direct casts
            // throw on a wrong type, and the event wiring below dereferences the results.
            this.pager = (Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");

            this.grdProducts = (GridView)this.FindControl("grdProducts");
            this.lblPriceTemplet = (System.Web.UI.WebControls.Label)this.FindControl("lblPriceTemplet");
            this.productSearch = (ProductSearch)this.FindControl("productSearch");

            // Handlers are attached again on every request, postbacks included, because event
            // subscriptions do not survive between requests.
            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(productSearch_ReSearch);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            this.grdProducts.RowCreated += new GridViewRowEventHandler(grdProducts_RowCreated);
            grdProducts.RowDataBound += new GridViewRowEventHandler(grdProducts_RowDataBound);
            if (!Page.IsPostBack)
            {
                // The label is filled only on the first request. Postbacks rely on view state to
                // keep its text.
                if (GetTempletId != 0)
                {
                    this.lblPriceTemplet.Text = Sales.GetPriceTemplet(GetTempletId).Name.ToString();
                    BindSearChProduct();
                }
                else
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_priceTempletForAgent"));
            }
        }

        /// <summary>
        /// Attaches the inner handler before the outer row binds its inner grid, including on rows
        /// rebuilt from view state.
        /// </summary>
        void grdProducts_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProductOptions = (GridView)e.Row.FindControl("grdProductOptions");
                // Each outer row gets its own inner grid, so this adds one subscription per
                // created data row.
                grdProductOptions.RowDataBound += new GridViewRowEventHandler(grdProductOptions_RowDataBound);
            }
        }

        void grdProducts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProductOptions = (GridView)e.Row.FindControl("grdProductOptions");
                DataRowView rowView = (DataRowView)e.Row.DataItem;
                // Requires the "ProductLookUpList" and "ProductLookUpListItem" relations on the
                // returned DataSet.
                DataView dataView = rowView.CreateChildView("ProductLookUpList");
                grdProductOptions.DataSource = dataView;
                grdProductOptions.DataBind();
            }
        }

        private void grdProductOptions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView senderGridView = (GridView)sender;
                GridView grdProductOptionsItem = (GridView)e.Row.FindControl("grdProductOptionsItem");
                DataRowView rowView = (DataRowView)e.Row.DataItem;
                // The child view holds only the item rows related to this one lookup list row, so
                // each list shows just its own items.
                DataView dataView = rowView.CreateChildView("ProductLookUpListItem");
                grdProductOptionsItem.DataSource = dataView;
                grdProductOptionsItem.DataBind();
            }

        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            // Rebinds with the pager's current PageIndex, which BindSearChProduct copies into the
            // query.
            BindSearChProduct();
        }

        public void productSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search starts again at the first page.
            this.pager.PageIndex = 0;
            BindSearChProduct();
        }
        private void BindSearChProduct()
        {
            ProductQuery query = productSearch.Item;
            // Asks the query for a total record count, which later feeds the pager and the page
            // display.
            query.Page.IsCount = true;
            query.Page.PageIndex = pager.PageIndex;
            // Page size must be set on the pager before CalculateTotalPages.
            pager.PageSize = query.Page.PageSize;
            ProductLookupListPriceSet DataPriceSet = Sales.GetLookupListTempletPriceSettings(GetTempletId, query);
            // Only the "Products" table is bound here. The list and item tables are reached
            // through relations on the same DataSet when rows bind.
            grdProducts.DataSource = DataPriceSet.PriceDataSet.Tables["Products"];
            grdProducts.DataBind();
            // TotalRecords is set before CalculateTotalPages reads it.
            this.pager.TotalRecords = currentPage.TotalRecords = DataPriceSet.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            // currentPage only mirrors the pager's values, so it must be updated after the pager
            // has its totals.
            this.currentPage.PageIndex = this.pager.PageIndex;
        }


        /// <summary>
        /// Missing or non-numeric values read as 0.
        /// </summary>
        protected int GetTempletId
        {
            get
            {
                // For example, templetId=12 reads as 12. The value is parsed again on every
                // access.
                return Globals.SafeInt(Page.Request.QueryString["templetId"], 0);
            }
        }
    }
}
