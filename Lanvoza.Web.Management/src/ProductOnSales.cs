/*
 * Shows an admin list of products whose query runs with Upselling set to true, and lets staff
 * search, page, set sale flags, take products off shelf and delete them. It follows the same
 * request cycle as the in-stock list. Filters and page index live in the query string, the
 * trailing properties parse them, BindSearch fills the form, and BindProducts queries
 * ProductCatalog and binds the grid and pager. Searches, page changes, flag updates and successful
 * deletes end in a redirect to a URL rebuilt from the form under the admin_Products key.
 * AttachChildControls must run first so the control fields used by the handlers are set.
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
    [System.Web.UI.ParseChildren(true), PrivilegeCheck(Privilege.Product_OnSales)]
    public class ProductOnSales : AdminFramedTemplatedWebControl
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
        IButton btnOffShelf;
        IButton btnDelete;

        /// <summary>
        /// Finds and wires the template controls. Binding happens only on the first GET, so a
        /// postback keeps the grid's posted rows and checkbox states for the click handlers to
        /// read.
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
            this.btnOffShelf = ButtonManager.Create(this.FindControl("btnOffShelf"));

            this.btnSearch.Click += new EventHandler(btnSearch_Click);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            this.grdProducts.ReBindData += new CustomGridView.ReBindDataEventHandler(grdProducts_ReBindData);
            this.grdProducts.RowCommand += new GridViewCommandEventHandler(grdProducts_RowCommand);
            this.btnOffShelf.Click += new EventHandler(btnOffShelf_Click);
            this.btnDelete.Click += new EventHandler(btnDelete_Click);

            if (!Page.IsPostBack)
            {
                this.dropCategories.DataBind();
                this.dropBrandCategories.DataBind();
                this.dropSuppliers.DataBind();
                // Sort column and direction are applied from the URL only when they are present;
                // otherwise the grid keeps its own settings.
                if (!string.IsNullOrEmpty(Page.Request.QueryString["SortOrder"]))
                    this.grdProducts.SortOrder = Page.Request.QueryString["SortOrder"];
                if (!string.IsNullOrEmpty(Page.Request.QueryString["SortOrderBy"]))
                    this.grdProducts.SortOrderBy = Page.Request.QueryString["SortOrderBy"];

                // Both methods read the same query-string properties, so the filter controls match
                // the list that is shown.
                this.BindSearch();
                this.BindProducts();
            }

            // Registered on every request, because BindProducts (which also registers it) does not
            // run on every postback.
            Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Maps a grid button to a sale-flag update for the product in the button's row. The id is
        /// read from DataKeys at the row index taken from the naming container. Sort commands and
        /// unknown names fall through without action, and each update redirects back with the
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
        /// Raised by the grid; rebinds in place from the URL filters without redirecting.
        /// </summary>
        void grdProducts_ReBindData(object sender)
        {
            this.BindProducts();
        }

        /// <summary>
        /// Passes the pager's new index through the redirect URL, where PageIndex reads it on the
        /// next GET.
        /// </summary>
        void pager_IndexChanged(object sender, EventArgs e)
        {
            this.ReBindProducts();
        }

        /// <summary>
        /// Two checks guard OffShelf. The first counts checked rows and tolerates rows without the
        /// checkbox; the second uses SelectedProducts. Both empty cases show the same warning. A
        /// positive result from OffShelf shows success and rebinds in place without a redirect,
        /// while zero or less shows the unknown-error message.
        /// </summary>
        void btnOffShelf_Click(object sender, EventArgs e)
        {
            int deletenum = 0;
            foreach (GridViewRow row in this.grdProducts.Rows)
            {
                CheckBox chkIsSel = (CheckBox)row.FindControl("checkboxCol");
                if (chkIsSel != null)
                {
                    if (chkIsSel.Checked)
                    {
                        deletenum++;
                    }
                }
            }
            if (deletenum == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_OffShelfRequiredProduct"), false);
                return;
            }
            IList<int> selections = this.SelectedProducts;
            if (selections.Count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_OffShelfRequiredProduct"), false);
                return;
            }
            int status = ProductCatalog.OffShelf(selections);
            if (status > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_OffShelfProductSuccess"), true);
                this.BindProducts();
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_OffShelfProductUnknowError"), false, true);
        }

        /// <summary>
        /// Strips single quotes, URL-encodes the text boxes and passes the six values in the order
        /// name, category, SKU, brand, page size, supplier, matching the admin_Products pattern.
        /// Without a page index the new search lands on page 1.
        /// </summary>
        void btnSearch_Click(object sender, EventArgs e)
        {
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_Products", new object[] { Page.Server.UrlEncode(this.txtSearchText.Text.Replace("'", "")), this.dropCategories.SelectedValue, Page.Server.UrlEncode(this.txtSKU.Text.Replace("'", "")), this.dropBrandCategories.SelectedValue, this.dropPageSize.SelectedValue, this.dropSuppliers.SelectedValue })); 
        }

        /// <summary>
        /// Deletes the product of every checked row, skipping rows without the checkbox. On success
        /// the count returned by DeleteProduct is passed to string.Format as the message's first
        /// argument, and the page then redirects with the current filters and page index.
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
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_DeleteRequiredProduct"), false);
                return;
            }
            int status = ProductCatalog.DeleteProduct(selections);
            if (status > 0)
            {
                this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_DeleteProductSuccess"), status), true);
                this.ReBindProducts();
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_DeleteProductUnknowError"), false, true);
        }

        /// <summary>
        /// Returns the search URL built from the form controls plus "&amp;pageIndex=" and the
        /// pager's current index, so page 2 appends "&amp;pageIndex=2".
        /// </summary>
        private void ReBindProducts()
        {
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_Products", new object[] { Page.Server.UrlEncode(this.txtSearchText.Text.Replace("'", "")), this.dropCategories.SelectedValue, Page.Server.UrlEncode(this.txtSKU.Text.Replace("'", "")), this.dropBrandCategories.SelectedValue, this.dropPageSize.SelectedValue, this.dropSuppliers.SelectedValue }) + "&pageIndex=" + this.pager.PageIndex);
        }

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
        /// Builds the query from the URL properties, with Upselling true selecting this page's
        /// products. The chained page-index assignment keeps the pager and the query in step, and
        /// one GetProducts result supplies both the grid rows and the pager total.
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
            query.Upselling = true;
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
        /// Returns every checked row's product id with no stock check. It expects each row to
        /// contain a checkboxCol control.
        /// </summary>
        private IList<int> SelectedProducts
        {
            get
            {
                IList<int> selections = new List<int>();
                foreach (GridViewRow row in this.grdProducts.Rows)
                {
                    CheckBox chkIsSel = (CheckBox)row.FindControl("checkboxCol");
                    if (chkIsSel.Checked)
                    {
                        int productId = (int)this.grdProducts.DataKeys[row.RowIndex].Value;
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
        /// Null when the key is absent, so no category filter is set; otherwise SafeInt is called
        /// with 0 as the fallback. BrandId and SupplierId work the same way.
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
        /// Rows per page from "PageSize", 10 when the key is absent; used for the query and the
        /// pager alike.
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
