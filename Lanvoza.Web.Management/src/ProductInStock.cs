/*
 * Shows an admin list of products whose query runs with Upselling set to false, and lets staff
 * search, page, set sale flags, put products on shelf and delete them. All filter and paging state
 * lives in the query string. The read-only properties at the end parse it, BindSearch copies it
 * back into the form controls, and BindProducts turns it into a ProductQuery for
 * ProductCatalog.GetProducts. Searches, page changes and flag updates do not rebind in place: they
 * redirect to a URL rebuilt from the form, and the next GET binds again. AttachChildControls has
 * to run first because every handler uses the control fields it fills.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Commodities.Components;
using Lanvoza.SalesManagement.Components;
using Lanvoza.StoreManagement.Components;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.Product_OnSales)]
    [System.Web.UI.ParseChildren(true)]
    public class ProductInStock : AdminFramedTemplatedWebControl
    {
        private ProductCategoriesDropDownList dropCategories;
        private BrandCategoriesDropDownList dropBrandCategories;
        SupplierDropDownList dropSuppliers;
        private PageSizeDropDownList dropPageSize;
        private IButton btnSearch;
        private TextBox txtSearchText;
        private TextBox txtSKU;
        CustomGridView grdProducts;
        ASPNET.WebControls.Pager pager;
        IButton btnUpShelf;
        IButton btnDelete;
        /// <summary>
        /// Looks up each templated child by its ID and wires its events, so a template that lacks
        /// one of these IDs fails here at the cast or the event hookup. Controls are data-bound
        /// only on the first GET. On a postback the grid keeps the rows and checkbox states that
        /// were posted back, and the click handlers read them.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.dropCategories = (ProductCategoriesDropDownList)this.FindControl("dropCategories");
            this.dropBrandCategories = (BrandCategoriesDropDownList)this.FindControl("dropBrandCategories");
            this.dropSuppliers = (SupplierDropDownList)this.FindControl("dropSuppliers");
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            this.btnSearch = ButtonManager.Create(this.FindControl("btnSearch"));
            this.txtSKU = (TextBox)this.FindControl("txtSKU");
            this.txtSearchText = (TextBox)this.FindControl("txtSearchText");
            this.grdProducts = (CustomGridView)this.FindControl("grdProducts");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.btnDelete = ButtonManager.Create(this.FindControl("btnDelete"));
            this.btnUpShelf = ButtonManager.Create(this.FindControl("btnUpShelf"));

            this.btnSearch.Click += new EventHandler(btnSearch_Click);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            this.grdProducts.ReBindData += new CustomGridView.ReBindDataEventHandler(grdProducts_ReBindData);
            this.grdProducts.RowCommand += new GridViewCommandEventHandler(grdProducts_RowCommand);
            this.btnUpShelf.Click += new EventHandler(btnUpShelf_Click);
            this.btnDelete.Click += new EventHandler(btnDelete_Click);

            if (!Page.IsPostBack)
            {
                this.dropCategories.DataBind();
                this.dropBrandCategories.DataBind();
                this.dropSuppliers.DataBind();
                // Sort column and direction are taken from the URL only when they are present;
                // otherwise the grid keeps its own settings.
                if (!string.IsNullOrEmpty(Page.Request.QueryString["SortOrder"]))
                    this.grdProducts.SortOrder = Page.Request.QueryString["SortOrder"];
                if (!string.IsNullOrEmpty(Page.Request.QueryString["SortOrderBy"]))
                    this.grdProducts.SortOrderBy = Page.Request.QueryString["SortOrderBy"];

                // Both methods read the same query-string properties, so the form shows exactly
                // the filters the list was built from.
                this.BindSearch();
                this.BindProducts();
            }
            // Registered on every request, postbacks included, because BindProducts (which also
            // registers it) runs only on the first GET or after an action.
            Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Raised by the grid itself; rebinds in place from the current URL filters instead of
        /// redirecting.
        /// </summary>
        void grdProducts_ReBindData(object sender)
        {
            this.BindProducts();
        }

        /// <summary>
        /// Turns a grid button into a sale-flag update for that row's product. The row comes from
        /// the button's naming container and the product id from DataKeys at that row index, so the
        /// grid's data key must be the integer product id. Sort commands are left to the grid, and
        /// unknown command names do nothing. Each flag update ends in a redirect that keeps the
        /// current filters and page.
        /// </summary>
        void grdProducts_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName != "Sort")
            {
                GridViewRow rowS = ((GridViewRow)((System.Web.UI.Control)e.CommandSource).NamingContainer);
                int index = rowS.RowIndex;
                int productId = (int)this.grdProducts.DataKeys[index].Value;
                switch (e.CommandName)
                {
                    case "Recommended":
                        ProductCatalog.UpdateSaleSelect(productId, "Recommended");
                        ReBindProducts();
                        break;
                    case "Hotsale":
                        ProductCatalog.UpdateSaleSelect(productId, "Hotsale");
                        ReBindProducts();
                        break;
                    case "SpecialOffer":
                        ProductCatalog.UpdateSaleSelect(productId, "SpecialOffer");
                        ReBindProducts();
                        break;
                    case "Latest":
                        ProductCatalog.UpdateSaleSelect(productId, "Latest");
                        ReBindProducts();
                        break;
                }
            }
        }

        /// <summary>
        /// The pager's new index is carried into the redirect URL, where PageIndex reads it back on
        /// the next GET.
        /// </summary>
        void pager_IndexChanged(object sender, EventArgs e)
        {
            this.ReBindProducts();
        }

        /// <summary>
        /// Rebuilds the list URL from the form. Single quotes are removed and the text is
        /// URL-encoded, then six values are passed in the order name, category, SKU, brand, page
        /// size, supplier, which must match the pattern registered as admin_ProductsInStock. No
        /// page index is added, so a new search falls back to page 1.
        /// </summary>
        void btnSearch_Click(object sender, EventArgs e)
        {
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ProductsInStock", new object[] { Page.Server.UrlEncode(this.txtSearchText.Text.Replace("'", "")), this.dropCategories.SelectedValue, Page.Server.UrlEncode(this.txtSKU.Text.Replace("'", "")), this.dropBrandCategories.SelectedValue, this.dropPageSize.SelectedValue, this.dropSuppliers.SelectedValue }));
        }

        /// <summary>
        /// Collects the ids of checked rows and skips rows without the checkbox; with nothing
        /// checked it warns and stops. A positive count from DeleteProduct counts as success, and
        /// the list is then rebound in place from the same URL. Zero or less shows the
        /// unknown-error message.
        /// </summary>
        void btnDelete_Click(object sender, EventArgs e)
        {
            IList<int> selections = new List<int>();
            foreach (GridViewRow row in this.grdProducts.Rows)
            {
                CheckBox chkIsSel = (CheckBox)row.FindControl("checkboxCol");
                if (chkIsSel != null)
                {
                    if (chkIsSel.Checked)
                    {
                        int productId = (int)this.grdProducts.DataKeys[row.RowIndex].Value;
                        selections.Add(productId);
                    }
                }
            }
            if (selections.Count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductInStock", "IDS_ErrorMessage_DeleteRequiredProduct"), false);
                return;
            }
            int status = ProductCatalog.DeleteProduct(selections);
            if (status > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductInStock", "IDS_ErrorMessage_DeleteProductSuccess"), true);
                this.BindProducts();
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductInStock", "IDS_ErrorMessage_DeleteProductUnknowError"), false, true);
        }

        /// <summary>
        /// SelectedProducts leaves out rows whose stock label shows zero or less. Checking only
        /// out-of-stock rows therefore gives the select-a-product warning, and UpShelf is not
        /// called.
        /// </summary>
        void btnUpShelf_Click(object sender, EventArgs e)
        {
            IList<int> selections = this.SelectedProducts;
            if (selections.Count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductInStock", "IDS_ErrorMessage_UpShelfRequiredProduct"), false);
                return;
            }
            int status = ProductCatalog.UpShelf(selections);
            if (status > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductInStock", "IDS_ErrorMessage_UpShelfProductSuccess"), true);
                this.BindProducts();
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductInStock", "IDS_ErrorMessage_UpShelfProductUnknowError"), false, true);
        }

        /// <summary>
        /// Builds the same URL as the search button and appends the pager's current index, so page
        /// 3 adds "&amp;pageIndex=3". The filters come from the form controls, not from the URL, so
        /// any edits typed into the search boxes are applied by this redirect as well.
        /// </summary>
        private void ReBindProducts()
        {
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ProductsInStock", new object[] { Page.Server.UrlEncode(this.txtSearchText.Text.Replace("'", "")), this.dropCategories.SelectedValue, Page.Server.UrlEncode(this.txtSKU.Text.Replace("'", "")), this.dropBrandCategories.SelectedValue, this.dropPageSize.SelectedValue, this.dropSuppliers.SelectedValue }) + "&pageIndex=" + this.pager.PageIndex);
        }

        /// <summary>
        /// Fills the form from the URL; ReBindProducts and the search button later read these
        /// controls back to build the next URL.
        /// </summary>
        private void BindSearch()
        {
            this.txtSearchText.Text = this.ProductName;
            this.txtSKU.Text = this.SKU;
            this.dropCategories.SelectedValue = this.CategoryId;
            this.dropBrandCategories.SelectedValue = this.BrandId;
            this.dropSuppliers.SelectedValue = this.SupplierId;
            this.dropPageSize.SelectedValue = this.PageSize;
        }

        /// <summary>
        /// Grid and pager are bound from one GetProducts result. Upselling false selects this
        /// page's set of products. The chained assignment on the page index feeds the query and
        /// also sets the pager, so a later ReBindProducts carries the same index.
        /// </summary>
        private void BindProducts()
        {
            ProductQuery query = new ProductQuery();
            query.Keywords = this.ProductName;
            query.SKU = this.SKU;
            query.CategoryId = this.CategoryId;
            query.BrandId = this.BrandId;
            query.SupplierId = this.SupplierId;
            query.Page.PageSize = this.PageSize;
            query.Page.PageIndex = this.pager.PageIndex = this.PageIndex;
            query.Upselling = false;
            query.Page.SortOrder = this.grdProducts.SortOrder;
            query.Page.SortBy = this.grdProducts.SortOrderBy;
            DbQueryResult result = ProductCatalog.GetProducts(query);

            this.grdProducts.DataSource = result.Data;
            this.grdProducts.DataBind();
            this.pager.TotalRecords = result.TotalRecords;
            this.pager.PageSize = query.Page.PageSize;

            Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Returns checked rows whose lblStock text is empty, or whose text parses (with 0 passed
        /// as SafeInt's fallback) to more than zero. For example, three checked rows with labels
        /// "5", "0" and "" give the ids of the first and third.
        /// </summary>
        private IList<int> SelectedProducts
        {
            get
            {
                IList<int> selections = new List<int>();
                foreach (GridViewRow row in this.grdProducts.Rows)
                {
                    CheckBox chkIsSel = (CheckBox)row.FindControl("checkboxCol");
                    Label lblStock = (Label)row.FindControl("lblStock");
                    int? currentStock = null; //当前商品库存
                    if (!string.IsNullOrEmpty(lblStock.Text))
                    {
                        currentStock = Globals.SafeInt(lblStock.Text, 0);
                    }
                    int productId = (int)this.grdProducts.DataKeys[row.RowIndex].Value;
                    if (chkIsSel.Checked)
                    {
                        if ((currentStock.HasValue && currentStock.Value > 0) || !currentStock.HasValue)
                            selections.Add(productId);
                    }
                }
                return selections;
            }
        }

        /// <summary>
        /// Page number from "pageIndex": 1 when the key is absent, and 1 is also passed as
        /// SafeInt's fallback.
        /// </summary>
        public int PageIndex
        {
            get
            {
                if (string.IsNullOrEmpty(this.Page.Request.QueryString["pageIndex"]))
                    return 1;

                return Globals.SafeInt(this.Page.Request.QueryString["pageIndex"], 1);
            }
        }

        public string ProductName
        {
            get
            {
                if (string.IsNullOrEmpty(this.Page.Request.QueryString["productName"]))
                    return string.Empty;

                return this.Page.Request.QueryString["productName"];
            }
        }

        public string SKU
        {
            get
            {
                if (string.IsNullOrEmpty(this.Page.Request.QueryString["sku"]))
                    return string.Empty;

                return this.Page.Request.QueryString["sku"];
            }
        }

        /// <summary>
        /// Null when the key is absent, which leaves the category filter unset; a present value
        /// goes through SafeInt with 0 as the fallback. BrandId and SupplierId below follow the
        /// same pattern.
        /// </summary>
        public int? CategoryId
        {
            get
            {
                if (string.IsNullOrEmpty(this.Page.Request.QueryString["categoryId"]))
                    return null;

                return Globals.SafeInt(this.Page.Request.QueryString["categoryId"], 0);
            }
        }

        public int? BrandId
        {
            get
            {
                if (string.IsNullOrEmpty(this.Page.Request.QueryString["brandId"]))
                    return null;

                return Globals.SafeInt(this.Page.Request.QueryString["brandId"], 0);
            }
        }

        public int? SupplierId
        {
            get
            {
                if (string.IsNullOrEmpty(this.Page.Request.QueryString["supplierId"]))
                    return null;

                return Globals.SafeInt(this.Page.Request.QueryString["supplierId"], 0);
            }
        }

        /// <summary>
        /// Rows per page from "PageSize", 10 when the key is absent; BindProducts uses it for both
        /// the query and the pager.
        /// </summary>
        public int PageSize
        {
            get
            {
                if (string.IsNullOrEmpty(this.Page.Request.QueryString["PageSize"]))
                    return 10;

                return Globals.SafeInt(this.Page.Request.QueryString["PageSize"], 10);
            }
        }
    }
}
