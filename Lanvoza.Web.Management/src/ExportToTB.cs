/*
 * Lists products filtered by query-string values and exports them through a chosen export adapter.
 * Every filter is read from the request's query string by the public properties, so a search
 * redirects to the admin_ExportTB URL instead of rebinding in place, and the next GET copies those
 * values back into the controls and binds the grid. Rows removed from the grid are kept only in
 * ViewState as a comma-separated id list, which both the listing and the export exclude. The
 * export builds the same filters as the listing and hands the resulting DataSet to the adapter
 * picked in dropExportVersions.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.TransferManager;
using Lanvoza.Web.Controls;
using System.Data;
namespace Lanvoza.Web.Management
{
    [ParseChildren(true), PrivilegeCheck(Privilege.ExportToTB)]
    public class ExportToTB : AdminFramedTemplatedWebControl
    {
        private ProductCategoriesDropDownList dropCategories;
        private BrandCategoriesDropDownList dropBrandCategories;
        private SupplierDropDownList dropSuppliers;
        private PageSizeDropDownList dropPageSize;
        private IButton btnSearch;
        private TextBox txtSearchText;
        private TextBox txtSKU;
        private GridView grdExportProducts;
        /// <summary>
        /// Its PageIndex feeds the pageIndex field when the page changes, and BindProducts sets its
        /// TotalRecords and PageSize.
        /// </summary>
        private ASPNET.WebControls.Pager pager;
        private DropDownList dropExportVersions;
        private Literal litExportQuantity;
        private Button btnExport;
        private CheckBox chkOnSales;
        private CheckBox chkUnSales;
        private CheckBox chkExportStock;
        private CheckBox chkExportImages;

        /// <summary>
        /// Looks up the template's controls by id and wires their events on every request, because
        /// postback events only reach handlers that are attached before they fire.
        /// </summary>
        protected override void AttachChildControls()
        {
            dropCategories = (ProductCategoriesDropDownList)FindControl("dropCategories");
            dropBrandCategories = (BrandCategoriesDropDownList)FindControl("dropBrandCategories");
            dropSuppliers = (SupplierDropDownList)FindControl("dropSuppliers");
            dropPageSize = (PageSizeDropDownList)FindControl("dropPageSize");
            this.btnSearch = ButtonManager.Create(FindControl("btnSearch"));
            this.txtSKU = (TextBox)FindControl("txtSKU");
            this.txtSearchText = (TextBox)FindControl("txtSearchText");
            this.grdExportProducts = (GridView)FindControl("grdExportProducts");
            this.pager = (ASPNET.WebControls.Pager)FindControl("pager");
            dropExportVersions = (DropDownList)FindControl("dropExportVersions");
            litExportQuantity = (Literal)FindControl("litExportQuantity");
            btnExport = (Button)FindControl("btnExport");
            chkOnSales = (CheckBox)FindControl("chkOnSales");
            chkUnSales = (CheckBox)FindControl("chkUnSales");
            chkExportStock = (CheckBox)FindControl("chkExportStock");
            chkExportImages = (CheckBox)FindControl("chkExportImages");

            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.grdExportProducts.RowCommand += new GridViewCommandEventHandler(this.grdExportProducts_RowCommand);
            btnExport.Click += new EventHandler(btnExport_Click);
            
            // On the first GET the three lookup drop-downs are bound before BindSearch selects
            // values in them from the query string, and only then is the grid bound.
            if (!Page.IsPostBack)
            {
                dropCategories.DataBind();
                dropBrandCategories.DataBind();
                dropSuppliers.DataBind();
                BindExporter();
                BindSearch();
                // Sets both the pager and the pageIndex field from the pageIndex parameter, so
                // ?pageIndex=3 makes BindProducts ask for page 3.
                pageIndex = pager.PageIndex = PageIndex;
                BindProducts();
            }
        }


        /// <summary>
        /// Handles a row's Remove button. The row's DataKey gives the product id, which is appended
        /// to the ViewState list, and the grid is rebound without it; removing 12 and then 15
        /// stores "12,15".
        /// </summary>
        private void grdExportProducts_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Remove")
            {
                // The button's NamingContainer is its GridViewRow, whose RowIndex picks the
                // matching DataKeys entry.
                int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
                int productId = (int)grdExportProducts.DataKeys[rowIndex].Value;
                string productids = (string)ViewState["RemoveProductIds"];
                if (string.IsNullOrEmpty(productids))
                {
                    productids = productId.ToString();
                }
                else
                {
                    productids = productids + "," + productId;
                }
                // The list lives only in ViewState, so it survives postbacks on this page, but the
                // search redirect starts a new GET and empties it.
                ViewState["RemoveProductIds"] = productids;
                BindProducts();
            }
        }

        /// <summary>
        /// Exports the filtered products with the adapter chosen in dropExportVersions. If the
        /// empty placeholder from BindExporter is still selected, the method stops here with a
        /// message asking for an export version.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            string target = dropExportVersions.SelectedValue;
            if (string.IsNullOrEmpty(target) || (target.Length == 0))
            {
                ShowMsg("请选择一个导出版本",false);
                return;
            }
            // Cost prices are never included, while stock and images follow their check boxes.
            bool includeCostPrice = false;
            bool includeStock = chkExportStock.Checked;
            bool includeImages = chkExportImages.Checked;
            ProductQuery query = new ProductQuery();
            query.Keywords = this.ProductName;
            query.SKU = SKU;
            query.CategoryId = this.CategoryId;
            query.BrandId = this.BrandId;
            query.SupplierId = this.SupplierId;
            query.Page.PageSize = this.PageSize;
            // This is the field, which the first load takes from the PageIndex property and the
            // pager event sets; it is 1 on other postbacks.
            query.Page.PageIndex = this.pageIndex;
            // Products removed from the grid are left out of the export as well.
            query.RemoveProducts = (string)ViewState["RemoveProductIds"];
            // When both status filters are present, neither is set on the query, so products of
            // both statuses are exported.
            if (this.OnSale != null && this.UnSale == null)
            {
                query.OnSale = OnSale;
            }
            else if (this.UnSale != null && this.OnSale == null)
            {
                query.UnSale = UnSale;
            }

            // A new adapter is created for each export from the target key, the product DataSet
            // and the three flags, and DoExport carries out the export.
            DataSet data = Lanvoza.Commodities.Components.ProductCatalog.GetExportProducts(query);
            ExportAdapter exporter = TransferHelper.GetExporter(target,data,includeCostPrice,includeStock,includeImages);
            exporter.DoExport();
        }

        /// <summary>
        /// Copies the page chosen in the pager into the field BindProducts reads. There is no
        /// redirect, so the removed-id list in ViewState survives paging.
        /// </summary>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            pageIndex = pager.PageIndex;
            BindProducts();
        }
        
        /// <summary>
        /// Refuses a search when both status boxes are unchecked. Otherwise it redirects to the
        /// admin_ExportTB URL with the current filters, so the first-load path rebinds everything
        /// from the query string.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if(!chkOnSales.Checked && !chkUnSales.Checked)
            {
                this.ShowMsg("至少要选择包含一个商品状态", false);
                return;
            }
            // Single quotes are stripped and the text is URL-encoded before it goes into the URL.
            // The six values are passed in the order name, category, SKU, brand, page size,
            // supplier.
            string url = Globals.GetSiteUrls().UrlData.FormatUrl("admin_ExportTB", new object[]{ Page.Server.UrlEncode(this.txtSearchText.Text.Replace("'", "")), dropCategories.SelectedValue, Page.Server.UrlEncode(this.txtSKU.Text.Replace("'", "")), dropBrandCategories.SelectedValue, this.dropPageSize.SelectedValue, dropSuppliers.SelectedValue });
            // Each checked status adds its own parameter, so both checked gives
            // "&OnSale=1&UnSale=0". UnSale=0 is still a non-empty value, so the UnSale property
            // reads it as 0 rather than null.
            if (chkOnSales.Checked)
            {
                url += "&OnSale=1";
            }
            if (chkUnSales.Checked)
            {
                url += "&UnSale=0";
            }
            this.Page.Response.Redirect(url);
        }

        /// <summary>
        /// Rebuilds the search URL from the current controls and appends the pager's index as
        /// pageIndex, so the redirected GET reopens the same page. Unlike the search button, it
        /// adds no status parameters.
        /// </summary>
        private void ReBindProducts()
        {
            this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ExportTB", new object[]{ Page.Server.UrlEncode(this.txtSearchText.Text.Replace("'", "")), dropCategories.SelectedValue, Page.Server.UrlEncode(this.txtSKU.Text.Replace("'", "")), dropBrandCategories.SelectedValue, this.dropPageSize.SelectedValue, dropSuppliers.SelectedValue }) + "&pageIndex=" + pager.PageIndex);
        }
        
        /// <summary>
        /// Copies the query-string filters back into the search controls; each status box is
        /// checked exactly when its parameter is present.
        /// </summary>
        private void BindSearch()
        {
            this.txtSearchText.Text = this.ProductName;
            this.txtSKU.Text = this.SKU;
            dropCategories.SelectedValue = this.CategoryId;
            this.dropBrandCategories.SelectedValue = this.BrandId;
            dropSuppliers.SelectedValue = this.SupplierId;
            this.dropPageSize.SelectedValue = this.PageSize;
            this.chkOnSales.Checked = this.OnSale != null;
            this.chkUnSales.Checked = this.UnSale != null;
        }

        /// <summary>
        /// Fills the export version list with an empty placeholder, then adds one item per adapter
        /// returned for the given target and filter string. The dictionary key becomes the item
        /// value that GetExporter later receives, and the dictionary text becomes the label.
        /// </summary>
        private void BindExporter()
        {
            dropExportVersions.Items.Clear();
            dropExportVersions.Items.Add(new ListItem("-请选择-", ""));
            Target targetSite = new LanvozaTarget("5.4.2");
            var items = TransferHelper.GetExportAdapters(targetSite, "淘宝助理");
            foreach (string item in items.Keys)
            {
                dropExportVersions.Items.Add(new ListItem(items[item], item));
            }
        }

        /// <summary>
        /// Binds one page of products for the current filters and removed ids. The pager and the
        /// count literal take TotalRecords, so the count covers all matching products and not only
        /// this page.
        /// </summary>
        private void BindProducts()
        {
            ProductQuery query = new ProductQuery();
            query.Keywords = this.ProductName;
            query.SKU = SKU;
            query.CategoryId = this.CategoryId;
            query.BrandId = this.BrandId;
            query.SupplierId = this.SupplierId;
            query.Page.PageSize = this.PageSize;
            query.Page.PageIndex = this.pageIndex;
            query.RemoveProducts = (string)ViewState["RemoveProductIds"];
            // A single status becomes the Upselling flag, true for on sale and false for off sale.
            // When neither parameter is present, no status filter is set at all.
            if (this.OnSale != null && this.UnSale == null)
            {
                query.Upselling = true;
            }
            else if (this.UnSale != null && this.OnSale == null)
            {
                query.Upselling = false;
            }
            else if (this.OnSale != null && this.UnSale != null)
            {
                // With both set, the list is not filtered on Upselling, so both statuses are listed.
                query.OnSale = OnSale;
                query.UnSale = UnSale;
            }
            DbQueryResult result = Lanvoza.Commodities.Components.ProductCatalog.GetProducts(query);
            this.grdExportProducts.DataSource = result.Data;
            this.grdExportProducts.DataBind();
            this.pager.TotalRecords = result.TotalRecords;
            this.pager.PageSize = query.Page.PageSize;
            this.litExportQuantity.Text = result.TotalRecords.ToString();
        }
        
        /// <summary>
        /// Starts at 1 on each request; the first load takes the property below and the pager
        /// event the pager's index.
        /// </summary>
        private int pageIndex = 1;
        /// <summary>
        /// Returns 1 when pageIndex is absent or empty; any other text goes through Globals.SafeInt
        /// with 1 as the fallback.
        /// </summary>
        public int PageIndex
        {
            get
            {
                if (string.IsNullOrEmpty(Page.Request.QueryString["pageIndex"]))
                {
                    return 1;
                }
                else
                {
                    return Globals.SafeInt(Page.Request.QueryString["pageIndex"], 1);
                }
            }
        }

        public string ProductName
        {
            get
            {
                if(string.IsNullOrEmpty(Page.Request.QueryString["productName"]))
                {
                    return string.Empty;
                }
                else
                {
                    return Page.Request.QueryString["productName"];
                }
            }
        }
        public string SKU
        {
            get
            {
                if (string.IsNullOrEmpty(Page.Request.QueryString["sku"]))
                {
                    return string.Empty;
                }
                else
                {
                    return Page.Request.QueryString["sku"];
                }
            }
        }

        /// <summary>
        /// Returns null when categoryId is absent, leaving the query's CategoryId null; a present
        /// value goes through Globals.SafeInt with 0 as the fallback. BrandId and SupplierId below
        /// follow the same pattern.
        /// </summary>
        public int? CategoryId
        {
            get
            {
                if(string.IsNullOrEmpty(Page.Request.QueryString["categoryId"]))
                {
                    return null;
                }
                else
                {
                    return Globals.SafeInt(Page.Request.QueryString["categoryId"], 0);
                }
            }
        }
        public int? BrandId
        {
            get
            {
                if(string.IsNullOrEmpty(Page.Request.QueryString["brandId"]))
                {
                    return null;
                }
                return Globals.SafeInt(Page.Request.QueryString["brandId"], 0);
            }
        }

        public int? SupplierId
        {
            get
            {
                if(string.IsNullOrEmpty(Page.Request.QueryString["supplierId"]))
                {
                    return null;
                }
                return Globals.SafeInt(Page.Request.QueryString["supplierId"], 0);
            }
        }

        /// <summary>
        /// Defaults to ten rows per page when PageSize is absent, and 10 is also the SafeInt
        /// fallback.
        /// </summary>
        public int PageSize
        {
            get
            {
                if(string.IsNullOrEmpty(Page.Request.QueryString["PageSize"]))
                {
                    return 10;
                }
                return Globals.SafeInt(Page.Request.QueryString["PageSize"], 10);
            }
        }

        /// <summary>
        /// Returns null unless OnSale is in the URL. The search writes OnSale=1, which is also the
        /// fallback, so only the presence of the parameter matters to the null checks.
        /// </summary>
        public int? OnSale
        {
            get
            {
                if (string.IsNullOrEmpty(Page.Request.QueryString["OnSale"]))
                {
                    return null;
                }
                return Globals.SafeInt(Page.Request.QueryString["OnSale"], 1);
            }
        }

        
        /// <summary>
        /// Returns null unless UnSale is in the URL. The search writes 0 here, so callers test this
        /// value against null rather than by its number.
        /// </summary>
        public int? UnSale
        {
            get
            {
                if (string.IsNullOrEmpty(Page.Request.QueryString["UnSale"]))
                {
                    return null;
                }
                return Globals.SafeInt(Page.Request.QueryString["UnSale"], 0);
            }
        }
    }
}
