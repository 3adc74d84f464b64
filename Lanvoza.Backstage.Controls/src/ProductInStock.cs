/*
 * Backstage admin view of in-stock products, built from a skin whose child controls are located by
 * ID and wired to handlers in AttachChildControls. Every change (search, paging, sorting, row
 * commands, bulk delete, bulk up-shelf) ends in BindProducts, which builds one query from the
 * search control, pager and grid sort state and refreshes the grid and both paging displays. Row
 * commands act on a single product taken from the grid's DataKeys, while the two buttons act on
 * the checked rows. The grid is bound directly only on the first request; postbacks rebind through
 * the handlers.
 */
namespace Lanvoza.Backstage.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;

    [ParseChildren(true)]
    public class ProductInStock : AdminFramedTemplatedWebControl
    {
        private ProductSearch productSearch;

        private CustomGridView grdProducts;

        private CurrentPage currentPage;

        private Pager pager;

        private IButton btnUpShelf;

        private IButton btnDelete;

        /// <summary>
        /// Uses the default skin path unless SkinName is set, and assigns it before base.OnInit
        /// runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductInStock.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// The FindControl casts fail if the skin lacks a control with the expected ID or type, so
        /// the skin must provide all six.
        /// </summary>
        protected override void AttachChildControls()
        {
            productSearch = (ProductSearch)FindControl("productSearch");
            grdProducts = (CustomGridView)FindControl("grdProducts");
            currentPage = (CurrentPage)FindControl("currentPage");
            pager = (Pager)FindControl("pager");
            btnDelete = ButtonManager.Create(FindControl("btnDelete"));
            btnUpShelf = ButtonManager.Create(FindControl("btnUpShelf"));

            this.productSearch.ReSearch += productSearch_ReSearch;
            this.pager.IndexChanged += this.pager_IndexChanged;
            this.grdProducts.RowCommand += this.grdProducts_RowCommand;
            this.grdProducts.ReBindData += this.grdProducts_ReBindData;
            this.btnUpShelf.Click += this.btnUpShelf_Click;
            this.btnDelete.Click += this.btnDelete_Click;

            // Postbacks are rebound by the event handlers after they act, so only the first
            // request binds here.
            if (!Page.IsPostBack)
            {
                BindProducts();
            }

            Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Handles per-row commands: four flag toggles through UpdateSaleSelect, and SetStock,
        /// which saves the stock typed in that row's text box.
        /// </summary>
        private void grdProducts_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Sort commands come from the header row, which has no DataKeys entry, so they return
            // before the row lookup.
            if (e.CommandName == "Sort")
            {
                return;
            }

            int rowIndex = (((GridViewRow)(((Control)e.CommandSource).NamingContainer)).RowIndex);

            int productId = (int)grdProducts.DataKeys[rowIndex].Value;

            switch (e.CommandName)
            {
                case "Recommended":
                    ProductCatalog.UpdateSaleSelect(productId, "Recommended");
                    BindProducts();
                    break;
                case "Hotsale":
                    ProductCatalog.UpdateSaleSelect(productId, "Hotsale");
                    BindProducts();
                    break;
                case "SpecialOffer":
                    ProductCatalog.UpdateSaleSelect(productId, "SpecialOffer");
                    BindProducts();
                    break;
                case "Latest":
                    ProductCatalog.UpdateSaleSelect(productId, "Latest");
                    BindProducts();
                    break;
                case "SetStock":
                    // The product is read before its stock changes, and that copy is what
                    // ProductStockUpdate receives.
                    var txtStock = grdProducts.Rows[rowIndex].FindControl("txtStock") as TextBox;
                    ProductInfo product = ProductCatalog.GetProductDetails(productId, false);
                    // A blank box stores null rather than a number, while text that SafeInt can't
                    // parse is stored as 0; for example "abc" sets the stock to 0.
                    if (!string.IsNullOrEmpty(txtStock.Text.Trim()))
                    {
                        ProductCatalog.UpdateProductStock(productId, Globals.SafeInt(txtStock.Text.Trim(), 0));
                        HiEvents.ProductStockUpdate(product);
                    }
                    else
                    {
                        ProductCatalog.UpdateProductStock(productId, null);
                        HiEvents.ProductStockUpdate(product);
                    }
                    BindProducts();
                    break;
            }
        }

        private void grdProducts_ReBindData(object sender)
        {
            BindProducts();
        }

        /// <summary>
        /// The page size comes from the search control's query and is copied into the pager, so the
        /// pager's page count uses the same size as the query.
        /// </summary>
        private void BindProducts()
        {
            ProductQuery query = productSearch.Item;
            pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pager.PageIndex;
            query.Page.SortOrder = grdProducts.SortOrder;
            query.Page.SortBy = grdProducts.SortOrderBy;
            // Upselling is always forced to false here, whatever the search control set.
            query.Upselling = false;
            RecordTable products = Lanvoza.Common.ProductCatalog.GetProducts(query);
            this.grdProducts.DataSource = products.Items;
            this.grdProducts.DataBind();
            // One total feeds both the pager and the CurrentPage display, and the page count is
            // derived from it only after the pager has the total.
            pager.TotalRecords = currentPage.TotalRecords = products.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;

            Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(Page, Page.Form.ClientID);

        }

        private void pager_IndexChanged(object sender, System.EventArgs e)
        {
            BindProducts();
        }

        /// <summary>
        /// Each checked row adds one product ID and two image paths (thumbnail and in-focus), so
        /// images holds twice as many entries as item.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            List<int> item = new List<int>();
            IList<string> images = new List<string>();
            foreach (GridViewRow row in grdProducts.Rows)
            {
                CheckBox checkBox = (CheckBox)row.FindControl("checkboxCol");
                if (checkBox != null && checkBox.Checked)
                {
                    Label lblThumbUrl = (Label)row.FindControl("lblThumbUrl");
                    Label lblInFocusUrl = (Label)row.FindControl("lblInFocusUrl");

                    int productId = (int)grdProducts.DataKeys[row.RowIndex].Value;
                    item.Add(productId);
                    images.Add(lblThumbUrl.Text);
                    images.Add(lblInFocusUrl.Text);
                }
            }
            if (item.Count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductInStock", "IDS_ErrorMessage_DeleteRequiredProduct"), false);
                return;
            }
            int num = ProductCatalog.DeleteProduct(item);
            // Image deletion runs only when DeleteProduct removed products. A failure on one image is
            // ignored so the remaining images are still tried.
            if (num > 0)
            foreach (string image in images)
            {
                try
                {
                    HiUploader.DeleteImage(image);
                }
                catch
                {
                }
            }
            // When nothing was deleted the grid is not rebound and the error message is shown
            // instead.
            if (num > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductInStock", "IDS_ErrorMessage_DeleteProductSuccess"), true);
                BindProducts();
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductInStock", "IDS_ErrorMessage_DeleteProductUnknowError"), false, true);
        }

        /// <summary>
        /// A checked row is selected only when its auction-type label reads as something other than
        /// 1 (text SafeInt can't parse counts as 1) and its stock box is blank or holds a positive
        /// number; for example stock "5" or "" qualifies and "0" does not.
        /// </summary>
        private IList<int> SelectedProducts
        {
            get
            {
                IList<int> list = new List<int>();
                foreach (GridViewRow row in grdProducts.Rows)
                {
                    CheckBox checkBox = (CheckBox)row.FindControl("checkboxCol");
                    Label lblAuctionType = (Label)row.FindControl("lblAuctionType");//是否拍卖
                    if (checkBox != null && checkBox.Checked && Globals.SafeInt(lblAuctionType.Text, 1) != 1)
                    {
                        var txtStock = row.FindControl("txtStock") as TextBox;
                        if (string.IsNullOrEmpty(txtStock.Text.Trim()) || Globals.SafeInt(txtStock.Text.Trim(), 0) > 0)
                        {
                            list.Add((int)grdProducts.DataKeys[row.RowIndex].Value);
                        }
                    }
                }
                return list;
            }
        }

        private void btnUpShelf_Click(object sender, System.EventArgs e)
        {
            IList<int> selectedProducts = this.SelectedProducts;
            // The message also appears when rows were checked but none passed the SelectedProducts
            // filter.
            if (selectedProducts.Count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductInStock", "IDS_ErrorMessage_UpShelfRequiredProduct"), false);
                return;
            }
            var num = ProductCatalog.UpShelf(selectedProducts);

            if (num > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductInStock", "IDS_ErrorMessage_UpShelfProductSuccess"), true);
                BindProducts();
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductInStock", "IDS_ErrorMessage_UpShelfProductUnknowError"), false, true);
        }

        /// <summary>
        /// The page index is reset before rebinding so a new search opens on its first page, not on
        /// an index carried over from the old results.
        /// </summary>
        void productSearch_ReSearch(object sender, System.EventArgs e)
        {
            this.pager.PageIndex = 0;
            BindProducts();
        }
    }
}
