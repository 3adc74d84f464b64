/*
 * Admin grid of products currently on sale: it filters, sorts and pages the list, sets per-row
 * sale flags and stock, and takes checked rows off shelf or deletes them. Every data path ends in
 * BindProducts. BindProducts merges the ProductSearch query with the pager's page index and the
 * grid's sort settings, loads one page through ProductCatalog.GetProducts, and pushes the totals
 * back to the pager and CurrentPage. Events are wired on each request, and only the first request
 * binds directly. Delete and off-shelf share one filter that leaves out group-purchase rows whose
 * purchase quantity is still above zero.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class ProductOnSales : AdminFramedTemplatedWebControl
    {


        /// <summary>
        /// Child controls taken from the external skin in AttachChildControls. The skin must
        /// provide every one of these IDs, because the event wiring uses each field right after
        /// lookup.
        /// </summary>
        private ProductSearch productSearch;
        private CustomGridView grdProducts;
        private CurrentPage currentPage;
        private Pager pager;
        private IButton btnOffShelf;
        private IButton btnDelete;

        protected override void OnInit(EventArgs e)
        {
            // A SkinName set by the hosting page replaces the default skin path. The path is
            // chosen before base.OnInit runs, so the base class works with the chosen one.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductOnSales.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);

        }

        protected override void AttachChildControls()
        {
            this.productSearch = (ProductSearch)this.FindControl("productSearch");
            this.grdProducts = (CustomGridView)this.FindControl("grdProducts");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (Pager)this.FindControl("pager");
            this.btnDelete = ButtonManager.Create(this.FindControl("btnDelete"));
            this.btnOffShelf = ButtonManager.Create(this.FindControl("btnOffShelf"));

            // Handlers are attached on every request, postbacks included, because ASP.NET raises a
            // postback event only to handlers already wired when it fires.
            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(this.productSearch_ReSearch); ;
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged); ;
            this.grdProducts.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdProducts_ReBindData); ;
            grdProducts.RowCommand += new GridViewCommandEventHandler(grdProducts_RowCommand);
            btnOffShelf.Click += new EventHandler(btnOffShelf_Click);
            btnDelete.Click += new EventHandler(btnDelete_Click);

            // On a postback the grid comes back from view state and the triggering handler rebinds
            // if needed, so data is loaded here only on the first request.
            if (!Page.IsPostBack)
            {
                BindProducts();
            }
            // Registered on every request and again in BindProducts, so the client-side check
            // script for the form is present after plain postbacks and after rebinds alike.
            Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        void grdProducts_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Sort commands are not handled here. Every other command must come from a control
            // whose naming container is a data row; that row's RowIndex picks the product ID out
            // of DataKeys.
            if (e.CommandName != "Sort")
            {
                int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
                int productId = (int)grdProducts.DataKeys[rowIndex].Value;
                switch (e.CommandName)
                {
                    // The four sale-flag commands pass the command name unchanged as the flag name
                    // to UpdateSaleSelect, then rebind so the row shows the new state.
                    case "Recommended":
                        ProductCatalog.UpdateSaleSelect(productId, "Recommended");
                        this.BindProducts();
                        break;
                    case "Hotsale":
                        ProductCatalog.UpdateSaleSelect(productId, "Hotsale");
                        this.BindProducts();
                        break;
                    case "SpecialOffer":
                        ProductCatalog.UpdateSaleSelect(productId, "SpecialOffer");
                        this.BindProducts();
                        break;
                    case "Latest":
                        ProductCatalog.UpdateSaleSelect(productId, "Latest");
                        this.BindProducts();
                        break;
                    case "SetStock":
                        TextBox txtStock = grdProducts.Rows[rowIndex].FindControl("txtStock") as TextBox;
                        // The product is loaded before its stock is changed, and this same object
                        // is what ProductStockUpdate receives in both branches.
                        ProductInfo product = ProductCatalog.GetProductDetails(productId, false);
                        // Blank or whitespace-only input sets the stock to null. Other text goes
                        // through SafeInt with fallback 0, so " 12 " stores 12 and "abc" stores 0.
                        if (!string.IsNullOrEmpty(txtStock.Text.Trim()))
                        {
                            ProductCatalog.UpdateProductStock(productId, (int?)Globals.SafeInt(txtStock.Text.Trim(), 0));
                            HiEvents.ProductStockUpdate(product);
                        }
                        else
                        {
                            ProductCatalog.UpdateProductStock(productId, null);
                            HiEvents.ProductStockUpdate(product);
                        }
                        this.BindProducts();
                        break;
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// CustomGridView raises this when it wants fresh data; it reruns the shared binding.
        /// </summary>
        private void grdProducts_ReBindData(object sender)
        {
            this.BindProducts();
        }

        /// <summary>
        /// Builds the query from three sources: filters and page size from productSearch.Item, page
        /// index from the pager, and sort column and direction from the grid. Upselling is set to
        /// true on every load. The returned RecordTable supplies one page of Items for the grid and
        /// TotalRecords for the paging controls.
        /// </summary>
        private void BindProducts()
        {
            ProductQuery query = productSearch.Item;
            // Page size flows from the query into the pager, while page index flows the other way.
            // The search control decides the size and the pager decides which page.
            this.pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = this.pager.PageIndex;
            query.Page.SortOrder = this.grdProducts.SortOrder;
            query.Page.SortBy = this.grdProducts.SortOrderBy;
            query.Upselling = true;
            RecordTable dataToBind = ProductCatalog.GetProducts(query);
            grdProducts.DataSource = dataToBind.Items;
            grdProducts.DataBind();
            // The total is stored on the pager before CalculateTotalPages is asked for the page
            // count. CurrentPage mirrors the total, the page count and the index for display.
            this.pager.TotalRecords = this.currentPage.TotalRecords = dataToBind.TotalRecords;
            currentPage.TotalPages = this.pager.CalculateTotalPages();
            currentPage.PageIndex = this.pager.PageIndex;

            Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(Page, Page.Form.ClientID);

        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindProducts();
        }
        /// <summary>
        /// Deletes checked products, skipping group-purchase rows whose GetGroupPurchaseQuantity is
        /// above zero. Three outcomes are kept apart: nothing checked, rows checked but every one
        /// skipped, and a real delete whose count is reported.
        /// </summary>
        void btnDelete_Click(object sender, EventArgs e)
        {
            IList<int> deleteIds = new List<int>();
            IList<string> deleteImgs = new List<string>();

            // Counts every checked row, skipped ones included, so the messages below can tell an
            // empty selection from one made only of blocked group-purchase products.
            int rowsIndexCount = 0;
            foreach (GridViewRow row in grdProducts.Rows)
            {
                CheckBox checkbox = (CheckBox)row.FindControl("checkboxCol");
                if (checkbox != null && checkbox.Checked)
                {
                    rowsIndexCount++;
                    Label lblAuction = (Label)row.FindControl("lblAuctionType");//拍卖类型
                    Label lblThumbUrl = (Label)row.FindControl("lblThumbUrl");
                    Label lblInFocusUrl = (Label)row.FindControl("lblInFocusUrl");
                    int productId = (int)grdProducts.DataKeys[row.RowIndex].Value;
                    // Text that SafeInt cannot parse falls back to 1. An unreadable type is
                    // therefore treated as a group purchase and goes through the quantity check.
                    if (Globals.SafeInt(lblAuction.Text, 1) == 1)//拍卖类型:0为普通商品，1为团购商品
                    {
                        if (ProductCatalog.GetGroupPurchaseQuantity(productId) <= 0)
                        {
                            deleteIds.Add(productId);
                            // Two image paths are queued per deleted product, the thumbnail and
                            // the focus image, for removal after the database delete.
                            deleteImgs.Add(lblThumbUrl.Text);
                            deleteImgs.Add(lblInFocusUrl.Text);
                        }
                    }
                    else
                    {
                        deleteIds.Add(productId);
                        deleteImgs.Add(lblThumbUrl.Text);
                        deleteImgs.Add(lblInFocusUrl.Text);
                    }
                }
            }
            if (rowsIndexCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_DeleteRequiredProduct"), false);
            }
            else
            {
                if (deleteIds.Count == 0)
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_GroupProductDelete"), false);
                }
                else
                {
                    // Images are removed only when DeleteProduct reports at least one row. Each
                    // DeleteImage failure is swallowed, so one bad path stops neither the
                    // remaining deletions nor the message.
                    int num = ProductCatalog.DeleteProduct(deleteIds);
                    if (num > 0)
                    foreach (string imgname in deleteImgs)
                    {
                        try
                        {
                            HiUploader.DeleteImage(imgname);
                        }
                        catch { }
                    }
                    if (num > 0)
                    {
                        // The success text is formatted with the row count returned by
                        // DeleteProduct. The grid is then rebound so the removed rows disappear.
                        this.ShowMsg(
                            string.Format((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_DeleteProductSuccess"), num), true);
                        this.BindProducts();
                    }
                    else
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_DeleteProductUnknowError"), false, true);
                    }
                }
            }

        }

        /// <summary>
        /// Applies the same rule as btnDelete_Click: checked rows, minus group-purchase rows that
        /// still have a positive purchase quantity. Each read walks the grid again and calls the
        /// catalog once per checked group-purchase row.
        /// </summary>
        private IList<int> SelectedProducts
        {
            get
            {
                IList<int> productIds = new List<int>();
                foreach (GridViewRow row in this.grdProducts.Rows)
                {
                    CheckBox checkbox = (CheckBox)row.FindControl("checkboxCol");
                    if (checkbox != null && checkbox.Checked)
                    {
                        Label lblAuction = (Label)row.FindControl("lblAuctionType");//拍卖类型
                        int productId = (int)grdProducts.DataKeys[row.RowIndex].Value;
                        if (Globals.SafeInt(lblAuction.Text, 1) == 1)//拍卖类型:0为普通商品，1为团购商品
                        {
                            if (ProductCatalog.GetGroupPurchaseQuantity(productId) <= 0)
                            {
                                productIds.Add(productId);
                            }
                        }
                        else
                        {
                            productIds.Add(productId);
                        }
                    }
                }
                return productIds;
            }
        }

        void btnOffShelf_Click(object sender, EventArgs e)
        {
            // Counted separately from SelectedProducts so that an empty selection and a selection
            // filtered down to nothing get different messages.
            int num = 0;
            foreach (GridViewRow row in this.grdProducts.Rows)
            {
                CheckBox checkbox = (CheckBox)row.FindControl("checkboxCol");
                if (checkbox != null && checkbox.Checked)
                {
                    num++;
                }
            }
            if (num == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_OffShelfRequiredProduct"), false);
            }
            else
            {
                IList<int> productIds = SelectedProducts;
                if (productIds.Count == 0)
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_GroupProductOffShelf"), false);
                }
                else
                {
                    // OffShelf returns a count. Any positive value shows success and rebinds; zero
                    // or less shows the unknown-error message and leaves the grid as it was.
                    int result = ProductCatalog.OffShelf(productIds);
                    if (result > 0)
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_OffShelfProductSuccess"), true);
                        this.BindProducts();
                    }
                    else
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_OffShelfProductUnknowError"), false, true);
                    }
                }
            }
        }

        private void productSearch_ReSearch(object sender, System.EventArgs e)
        {
            // A new search starts at the first page, since the old index could point past the end
            // of a shorter result.
            this.pager.PageIndex = 0;
            this.BindProducts();
        }
    }
}
