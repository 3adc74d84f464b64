/*
 * Lets an admin filter the product catalog, review the matches in a paged grid, drop single
 * products, and export the rest through a chosen export adapter. Search criteria live in the query
 * string: the search button redirects with them, and read-only properties parse them on each
 * request, so BindSearch, BindProducts and the export all read the same values. Removed product
 * IDs are kept in ViewState as a comma-separated list and are applied to both the grid query and
 * the export query. The pageIndex field is set from the query string on first load and from the
 * pager after that.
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
    /// The attribute ties access to the exportcatalog privilege, and ParseChildren(true) makes
    /// ASP.NET parse nested markup as properties rather than as child controls.
    /// </summary>
    [ParseChildren(true), PrivilegeCheck(Privilege.exportcatalog)]
    public class ExportToLanvoza : AdminFramedTemplatedWebControl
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
        private CheckBox chkExportCostPrice;
        private CheckBox chkExportStock;
        private CheckBox chkExportImages;
        /// <summary>
        /// This field is not kept across requests. On a postback that is not a pager change it
        /// holds the initializer value of 1, and the export query reads it as it stands.
        /// </summary>
        private int pageIndex = 1;

        /// <summary>
        /// Event handlers are wired on every request so that postback events can reach them.
        /// Binding happens only on first load, because on a postback ViewState restores the grid
        /// and the lists. A template that lacks one of these IDs leaves the field null.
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
            this.chkExportCostPrice = (CheckBox)this.FindControl("chkExportCostPrice");
            this.chkExportStock = (CheckBox)this.FindControl("chkExportStock");
            this.chkExportImages = (CheckBox)this.FindControl("chkExportImages");
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.grdExportProducts.RowCommand += new GridViewCommandEventHandler(this.grdExportProducts_RowCommand);
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // The lists are data-bound before BindSearch selects values in them, and paging is set
            // before BindProducts reads pageIndex.
            if (!base.Page.IsPostBack)
            {
                this.dropCategories.DataBind();
                this.dropBrandCategories.DataBind();
                this.dropSuppliers.DataBind();
                this.BindExporter();
                this.BindSearch();
                // PageIndex is read once and copied to the pager and then to the field. For
                // example, ?pageIndex=3 sets both to 3.
                this.pageIndex = this.pager.PageIndex = this.PageIndex;
                this.BindProducts();
            }
        }

        /// <summary>
        /// The clicked row's product key is appended to the removal list and the grid is rebound.
        /// Removing 12 and then 40 stores "12,40". The list lasts only as long as ViewState does,
        /// so a search redirect starts a new, empty list.
        /// </summary>
        private void grdExportProducts_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Remove")
            {
                // The command source is the button inside the row, and its NamingContainer is the
                // GridViewRow. RowIndex then selects that row's entry in DataKeys, whose value is
                // cast to int.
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
            // The version list's placeholder item has an empty value, so picking it shows a
            // message and exports nothing.
            if (string.IsNullOrEmpty(adapterKey) || adapterKey.Length == 0)
            {
                ShowMsg("请选择一个导出版本", false);
            }
            else
            {
                bool exportCostPrice = this.chkExportCostPrice.Checked;
                bool isExportStock = this.chkExportStock.Checked;
                bool isExportImages = this.chkExportImages.Checked;
                // This query is built the same way as in BindProducts, so the export matches what
                // the grid shows, including removed IDs. GetExportProducts does not page, so every
                // page of results is exported.
                ProductQuery query = new ProductQuery();
                query.Keywords = this.ProductName;
                query.SKU = this.SKU;
                query.CategoryId = this.CategoryId;
                query.BrandId = this.BrandId;
                query.SupplierId = this.SupplierId;
                query.Page.PageSize = this.PageSize;
                query.Page.PageIndex = this.pageIndex;
                query.RemoveProducts = (string)ViewState["RemoveProductIds"];
                // OnSale takes precedence. When both flags are in the URL, Upselling is set to
                // true.
                if (this.OnSale != null)
                {
                    query.Upselling = true;
                }
                else if (this.UnSale != null)
                {
                    query.Upselling = false;
                }
                System.Data.DataSet products = ProductCatalog.GetExportProducts(query);
                // The adapter is looked up by the selected key and gets the data set and the three
                // flags as an object array in this order. The order has to match what the adapter
                // reads.
                ExportAdapter adapter = TransferHelper.GetExporter(adapterKey, new object[] { products, exportCostPrice, isExportStock, isExportImages });
                adapter.DoExport();
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            // The new index is copied into the field before the rebind, because BindProducts reads
            // the field and not the pager.
            this.pageIndex = this.pager.PageIndex;
            this.BindProducts();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // At least one status box must be checked. Otherwise a message is shown and no
            // redirect happens.
            if (!this.chkOnSales.Checked && !this.chkUnSales.Checked)
            {
                ShowMsg("至少要选择包含一个商品状态", false);
            }
            else
            {
                // Single quotes are stripped and the text is URL-encoded before it goes into the
                // URL. The query string hands it to the getters decoded.
                string url = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ExportLanvoza", new object[] { base.Page.Server.UrlEncode(this.txtSearchText.Text.Replace("'", "")), this.dropCategories.SelectedValue, base.Page.Server.UrlEncode(this.txtSKU.Text.Replace("'", "")), this.dropBrandCategories.SelectedValue, this.dropPageSize.SelectedValue, this.dropSuppliers.SelectedValue });
                // The getters read these values back as 1 and 0, and as null when the parameter is
                // absent. BindProducts copies both values into the query only when both are
                // present.
                if (this.chkOnSales.Checked)
                {
                    url = url + "&OnSale=1";
                }
                if (this.chkUnSales.Checked)
                {
                    url = url + "&UnSale=0";
                }
                // The redirect starts a new GET without pageIndex, so AttachChildControls runs its
                // first-load path from page 1 with the new criteria.
                base.Page.Response.Redirect(url);
            }
        }

        private void ReBindProducts()
        {
            base.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ExportLanvoza", new object[] { base.Page.Server.UrlEncode(this.txtSearchText.Text.Replace("'", "")), this.dropCategories.SelectedValue, base.Page.Server.UrlEncode(this.txtSKU.Text.Replace("'", "")), this.dropBrandCategories.SelectedValue, this.dropPageSize.SelectedValue, this.dropSuppliers.SelectedValue }) + "&pageIndex=" + this.pager.PageIndex);
        }

        /// <summary>
        /// Fills the form from the query string so that a reloaded page shows the criteria it was
        /// filtered by. It must run after the lists are data-bound so that the values it selects
        /// exist.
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

        private void BindExporter()
        {
            this.dropExportVersions.Items.Clear();
            // This placeholder goes in first with an empty value, which btnExport_Click treats as
            // no choice.
            this.dropExportVersions.Items.Add(new ListItem("-请选择-", ""));
            // Only adapters that match this target and the "Lanvoza" name are offered. The
            // dictionary key becomes the item value, and the text is its display name.
            var targetAdapters = TransferHelper.GetExportAdapters(new LanvozaTarget("5.4.2"), "Lanvoza");
            // Each dictionary key becomes an item value and is later handed back to
            // TransferHelper.GetExporter.
            foreach (string key in targetAdapters.Keys)
            {
                this.dropExportVersions.Items.Add(new ListItem(targetAdapters[key], key));
            }
        }

        /// <summary>
        /// Builds a paged query from the query-string getters, the page field and the removal list,
        /// then binds the current page to the grid. The pager and the count literal both get the
        /// total match count. For example, 45 matches with PageSize 10 give a total of 45 and at
        /// most 10 grid rows.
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
            // OnSale present sets Upselling to true, and UnSale alone sets it to false. With
            // neither, Upselling is left unset.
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
                // A missing or empty parameter gives page 1, and 1 is also SafeInt's fallback
                // argument.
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
                // The result is never null. The query string returns the value already
                // URL-decoded.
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
                // Null means no category filter. Text that is present is parsed by SafeInt with 0
                // as its fallback argument, so the result is non-null whenever the parameter has
                // text.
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
                // The size is 10 when the parameter is missing or empty, and 10 is also the
                // SafeInt fallback.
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
                // The fallback 1 matches the value btnSearch_Click writes for this parameter. Null
                // means the status was not chosen.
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
                // The fallback 0 matches the value btnSearch_Click appends. Any non-empty value
                // makes the result non-null.
                if (string.IsNullOrEmpty(base.Page.Request.QueryString["UnSale"]))
                {
                    return null;
                }
                return new int?(Globals.SafeInt(base.Page.Request.QueryString["UnSale"], 0));
            }
        }
    }
}
