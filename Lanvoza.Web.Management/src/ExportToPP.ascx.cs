/*
 * Admin screen that filters products, lists them in a paged grid with per-row removal, and exports
 * the remaining selection through an adapter picked from a list. Filter values travel in the query
 * string: the search button builds the URL, and the getters parse it back, so the form, the grid
 * query and the export query all derive from it. Product removals build up in ViewState as a
 * comma-separated ID string. Cost price is never exported here, and the sale-status filter for the
 * export is built differently from the grid's.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.TransferManager;
    using Lanvoza.Web.Controls;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using ASPNET.WebControls;
    using System.Web;

    /// <summary>
    /// Access is gated by the exportcatalog privilege attribute. ParseChildren(true) makes nested
    /// markup map to properties.
    /// </summary>
    [PrivilegeCheck(Privilege.exportcatalog), ParseChildren(true)]
    public class ExportToPP : AdminFramedTemplatedWebControl
    {
        private ProductCategoriesDropDownList dropCategories;
        private BrandCategoriesDropDownList dropBrandCategories;
        private SupplierDropDownList dropSuppliers;
        private PageSizeDropDownList dropPageSize;
        private IButton btnSearch;
        private TextBox txtSearchText;
        private TextBox txtSKU;
        private GridView grdExportProducts;
        private Pager pager;
        private DropDownList dropExportVersions;
        private Literal litExportQuantity;
        private Button btnExport;
        private CheckBox chkOnSales;
        private CheckBox chkUnSales;
        private CheckBox chkExportStock;
        private CheckBox chkExportImages;
        /// <summary>
        /// This field is not persisted. It takes the query-string page on first load and the
        /// pager's page on a pager change, and otherwise holds 1, the value the export reads.
        /// </summary>
        private int pageIndex = 1;

        /// <summary>
        /// Handlers are attached on every request so that postback events fire. List binding, form
        /// filling and the grid load run only on a first GET, because ViewState restores them on
        /// postback.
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
            this.grdExportProducts = (GridView)this.FindControl("grdExportProducts");
            this.pager = (Pager)this.FindControl("pager");
            this.dropExportVersions = (DropDownList)this.FindControl("dropExportVersions");
            this.litExportQuantity = (Literal)this.FindControl("litExportQuantity");
            this.btnExport = (Button)this.FindControl("btnExport");
            this.chkOnSales = (CheckBox)this.FindControl("chkOnSales");
            this.chkUnSales = (CheckBox)this.FindControl("chkUnSales");
            this.chkExportStock = (CheckBox)this.FindControl("chkExportStock");
            this.chkExportImages = (CheckBox)this.FindControl("chkExportImages");
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.grdExportProducts.RowCommand += new GridViewCommandEventHandler(this.grdExportProducts_RowCommand);
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // The lists are bound first so that BindSearch can select values in them, and the page
            // is set before BindProducts uses it.
            if (!base.Page.IsPostBack)
            {
                this.dropCategories.DataBind();
                this.dropBrandCategories.DataBind();
                this.dropSuppliers.DataBind();
                this.BindExporter();
                this.BindSearch();
                // PageIndex is read once and stored in both the pager and the field. With no
                // pageIndex parameter, both become 1.
                this.pageIndex = this.pager.PageIndex = this.PageIndex;
                this.BindProducts();
            }
        }

        /// <summary>
        /// Appends the row's product ID to the ViewState list and rebinds. A first removal of 7
        /// stores "7", and a second of 9 makes it "7,9". A search redirect drops the list, because
        /// the new GET carries no ViewState.
        /// </summary>
        private void grdExportProducts_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Remove")
            {
                // The button's NamingContainer is its GridViewRow. That row's index selects the
                // DataKeys entry, whose value is cast to int.
                int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
                int productId = (int)this.grdExportProducts.DataKeys[rowIndex].Value;
                string removedIds = (string)ViewState["RemoveProductIds"];
                if (string.IsNullOrEmpty(removedIds))
                {
                    removedIds = productId.ToString();
                }
                else
                {
                    removedIds = removedIds + "," + productId.ToString();
                }
                ViewState["RemoveProductIds"] = removedIds;
                BindProducts();
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            string adapterKey = this.dropExportVersions.SelectedValue;
            // The placeholder's empty value means no adapter was chosen, so a message is shown and
            // nothing is exported.
            if (string.IsNullOrEmpty(adapterKey) || adapterKey.Length == 0)
            {
                ShowMsg("请选择一个导出版本", false);
            }
            else
            {
                // Only stock and images come from checkboxes here. The cost-price slot in the
                // adapter argument array is always false.
                bool exportCostPrice = false;
                bool isExportStock = this.chkExportStock.Checked;
                bool isExportImages = this.chkExportImages.Checked;
                // The criteria mirror BindProducts, so the export follows the visible list and
                // removed IDs. GetExportProducts does not page, so every page of results is exported.
                ProductQuery query = new ProductQuery();
                query.Keywords = this.ProductName;
                query.SKU = this.SKU;
                query.CategoryId = this.CategoryId;
                query.BrandId = this.BrandId;
                query.SupplierId = this.SupplierId;
                query.Page.PageSize = this.PageSize;
                query.Page.PageIndex = this.pageIndex;
                query.RemoveProducts = (string)ViewState["RemoveProductIds"];
                // This export passes the raw OnSale or UnSale value rather than Upselling, unlike
                // the grid query. When both are present, neither is set, so products of both
                // statuses are exported.
                if (this.OnSale != null && this.UnSale == null)
                {
                    query.OnSale = this.OnSale;
                }
                else if (this.UnSale != null && this.OnSale == null)
                {
                    query.UnSale = this.UnSale;
                }
                System.Data.DataSet products = ProductCatalog.GetExportProducts(query);
                // The object array order is data set, cost price, stock and images. The adapter
                // chosen by key receives them in that order.
                ExportAdapter adapter = TransferHelper.GetExporter(adapterKey, new object[] { products, exportCostPrice, isExportStock, isExportImages });
                adapter.DoExport();
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            // BindProducts reads the field, so the pager's index is copied into it first.
            this.pageIndex = this.pager.PageIndex;
            this.BindProducts();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // With neither status box checked, a message is shown and the page stays as it is.
            if (!this.chkOnSales.Checked && !this.chkUnSales.Checked)
            {
                ShowMsg("至少要选择包含一个商品状态", false);
            }
            else
            {
                // Quotes are removed and the text is URL-encoded. ProductName and SKU read it back
                // from the query string, already decoded.
                string url = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ExportPP", new object[] { base.Page.Server.UrlEncode(this.txtSearchText.Text.Replace("'", "")), this.dropCategories.SelectedValue, base.Page.Server.UrlEncode(this.txtSKU.Text.Replace("'", "")), this.dropBrandCategories.SelectedValue, this.dropPageSize.SelectedValue, this.dropSuppliers.SelectedValue });
                // These append OnSale=1 and UnSale=0. Either, both or neither can end up in the
                // URL, and the getters return null for any that are missing.
                if (this.chkOnSales.Checked)
                {
                    url = url + "&OnSale=1";
                }
                if (this.chkUnSales.Checked)
                {
                    url = url + "&UnSale=0";
                }
                // The redirect triggers a fresh GET, so the first-load path rebinds from page 1
                // with the new query string.
                base.Page.Response.Redirect(url);
            }
        }

        private void ReBindProducts()
        {
            base.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ExportPP", new object[] { base.Page.Server.UrlEncode(this.txtSearchText.Text.Replace("'", "")), this.dropCategories.SelectedValue, base.Page.Server.UrlEncode(this.txtSKU.Text.Replace("'", "")), this.dropBrandCategories.SelectedValue, this.dropPageSize.SelectedValue, this.dropSuppliers.SelectedValue }) + "&pageIndex=" + this.pager.PageIndex);
        }

        /// <summary>
        /// Copies the query-string criteria back into the form so that the shown filters match the
        /// grid. It depends on the lists already being data-bound.
        /// </summary>
        private void BindSearch()
        {
            this.txtSearchText.Text = this.ProductName;
            this.txtSKU.Text = this.SKU;
            this.dropCategories.SelectedValue = this.CategoryId;
            this.dropBrandCategories.SelectedValue = this.BrandId;
            this.dropSuppliers.SelectedValue = this.SupplierId;
            this.dropPageSize.SelectedValue = this.PageSize;
            this.chkOnSales.Checked = this.OnSale != null;
            this.chkUnSales.Checked = this.UnSale != null;
        }

        /// <summary>
        /// Rebuilds the version list with the empty-valued placeholder first.
        /// </summary>
        private void BindExporter()
        {
            this.dropExportVersions.Items.Clear();
            this.dropExportVersions.Items.Add(new ListItem("-请选择-", ""));
            // Only adapters that match this target and this fixed name string are offered. Each
            // key is stored as an item value for GetExporter to resolve later.
            var targetAdapters = TransferHelper.GetExportAdapters(new LanvozaTarget("5.4.2"), "拍拍助理");
            foreach (string key in targetAdapters.Keys)
            {
                this.dropExportVersions.Items.Add(new ListItem(targetAdapters[key], key));
            }
        }

        /// <summary>
        /// Loads one page of products for the grid using the query-string criteria, the current
        /// page field and the removal list. The pager and the count literal get the total number of
        /// matches, not the page's row count.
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
            query.Page.PageIndex = this.pageIndex;
            query.RemoveProducts = (string)ViewState["RemoveProductIds"];
            // When OnSale is present, Upselling is true. When only UnSale is present, it is false.
            // When neither is present, it is left unset.
            if (this.OnSale != null)
            {
                query.Upselling = true;
            }
            else if (this.UnSale != null)
            {
                query.Upselling = false;
            }
            if (this.OnSale != null && this.UnSale != null)
            {
                // With both set, the list is not filtered on Upselling, so both statuses are listed.
                query.OnSale = this.OnSale;
                query.UnSale = this.UnSale;
            }
            DbQueryResult pu = ProductCatalog.GetProducts(query);
            this.grdExportProducts.DataSource = pu.Data;
            this.grdExportProducts.DataBind();
            this.pager.TotalRecords = pu.TotalRecords;
            this.pager.PageSize = query.Page.PageSize;
            this.litExportQuantity.Text = pu.TotalRecords.ToString();
        }

        public int PageIndex
        {
            get
            {
                // Empty or missing gives page 1, and SafeInt falls back to 1 as well.
                if (string.IsNullOrEmpty(base.Page.Request.QueryString["pageIndex"]))
                {
                    return 1;
                }
                return Globals.SafeInt(base.Page.Request.QueryString["pageIndex"], 1);
            }
        }

        public string ProductName
        {
            get
            {
                // Returns an empty string rather than null, and the value comes back from the
                // query string already decoded.
                if (string.IsNullOrEmpty(base.Page.Request.QueryString["productName"]))
                {
                    return string.Empty;
                }
                return base.Page.Request.QueryString["productName"];
            }
        }

        public string SKU
        {
            get
            {
                if (string.IsNullOrEmpty(base.Page.Request.QueryString["sku"]))
                {
                    return string.Empty;
                }
                return base.Page.Request.QueryString["sku"];
            }
        }

        public int? CategoryId
        {
            get
            {
                // Null here means no category filter. Any text is parsed by SafeInt with 0 as its
                // fallback argument, so the result is never null when text is present.
                if (string.IsNullOrEmpty(base.Page.Request.QueryString["categoryId"]))
                {
                    return null;
                }
                return new int?(Globals.SafeInt(base.Page.Request.QueryString["categoryId"], 0));
            }
        }

        public int? BrandId
        {
            get
            {
                if (string.IsNullOrEmpty(base.Page.Request.QueryString["brandId"]))
                {
                    return null;
                }
                return new int?(Globals.SafeInt(base.Page.Request.QueryString["brandId"], 0));
            }
        }

        public int? SupplierId
        {
            get
            {
                if (string.IsNullOrEmpty(base.Page.Request.QueryString["supplierId"]))
                {
                    return null;
                }
                return new int?(Globals.SafeInt(base.Page.Request.QueryString["supplierId"], 0));
            }
        }

        public int PageSize
        {
            get
            {
                // Missing or empty gives 10 rows, and 10 is also SafeInt's fallback.
                if (string.IsNullOrEmpty(base.Page.Request.QueryString["PageSize"]))
                {
                    return 10;
                }
                return Globals.SafeInt(base.Page.Request.QueryString["PageSize"], 10);
            }
        }

        public int? OnSale
        {
            get
            {
                // The fallback 1 is the value the search button writes. Null means the on-sale
                // status was not requested.
                if (string.IsNullOrEmpty(base.Page.Request.QueryString["OnSale"]))
                {
                    return null;
                }
                return new int?(Globals.SafeInt(base.Page.Request.QueryString["OnSale"], 1));
            }
        }

        public int? UnSale
        {
            get
            {
                // The fallback 0 is the value the search button writes. Null means this status was
                // not requested.
                if (string.IsNullOrEmpty(base.Page.Request.QueryString["UnSale"]))
                {
                    return null;
                }
                return new int?(Globals.SafeInt(base.Page.Request.QueryString["UnSale"], 0));
            }
        }
    }
}
