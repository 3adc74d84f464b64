/*
 * Backstage editor for one product list, whose ID comes from the pListId query string. The skin
 * supplies two grids: one shows the list's current items, which can be reordered or removed, and
 * the other shows a searchable, paged catalog from which checked products are added to the list.
 * BindData refreshes the list grid and BindSearchProduct refreshes the catalog grid; each handler
 * calls whichever of them its change affects. A categoryId in the query string fixes the catalog
 * search to that category on the first request.
 */
namespace Lanvoza.Backstage.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;

    [ParseChildren(true)]
    public class ProductListItems : AdminFramedTemplatedWebControl
    {
        private GridView grdProductListItems;

        private Literal lblProductListName;

        private IButton lkbDelectCheck;

        private TextBox txtSearchText;

        private ProductCategoriesDropDownList dropCategories;

        private Button btnSearch;

        private CustomGridView grdProducts;

        private Pager pager;

        private CurrentPage currentPage;

        private IButton btnAddProduct;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductListItems.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdProductListItems = (GridView)FindControl("grdProductListItems");
            this.lkbDelectCheck = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("lkbDelectCheck"));
            this.lblProductListName = (Literal)FindControl("lblProductListName");
            this.txtSearchText = (TextBox)FindControl("txtSearchText");
            this.dropCategories = (ProductCategoriesDropDownList)FindControl("dropCategories");
            this.btnSearch = (Button)FindControl("btnSearch");
            this.grdProducts = (CustomGridView)FindControl("grdProducts");
            this.btnAddProduct = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("btnAddProduct"));
            this.pager = (Pager)FindControl("pager");
            this.currentPage = (CurrentPage)FindControl("currentPage");

            this.grdProductListItems.RowCommand += this.grdProductListItems_RowCommand;
            this.grdProductListItems.RowDeleting += this.grdProductListItems_RowDeleting;
            this.lkbDelectCheck.Click += this.lkbDelectCheck_Click;
            this.btnSearch.Click += this.btnSearch_Click;
            this.pager.IndexChanged += this.pager_IndexChanged;
            this.btnAddProduct.Click += this.btnAddProduct_Click;

            // The dropdown is bound before the query-string category is selected, so that the
            // category's item exists. The search then runs with that category.
            if (!Page.IsPostBack)
            {
                this.dropCategories.DataBind();

                int categoryId = HiContext.Current.GetIntFromQueryString("categoryId", 0);

                if (categoryId > 0)
                {
                    this.dropCategories.SelectedValue = categoryId;
                    this.dropCategories.Enabled = false;
                }

                BindSearchProduct();
                // GetRequestpListId throws on the first request if pListId is missing or not
                // positive.
                this.lblProductListName.Text = ProductCatalogManager.GetProductListName(this.GetRequestpListId);

                BindData();
            }

            Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Collects the first data key of every checked row and removes those items from the list.
        /// The count shown is the number RemoveItemsFromProductList reports, not the number
        /// checked; for example, 3 checked and 2 removed shows 2.
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            CheckBox chkProductListItemId;
            IList<int> pListItemIds = new List<int>();
            int numberBeforeDeletion = 0;
            foreach (GridViewRow productlistItem in grdProductListItems.Rows)
            {
                chkProductListItemId = (CheckBox)productlistItem.FindControl("checkboxCol");
                if (chkProductListItemId.Checked)
                {
                    pListItemIds.Add(Convert.ToInt32(grdProductListItems.DataKeys[productlistItem.RowIndex].Values[0], CultureInfo.InvariantCulture));
                    numberBeforeDeletion++;
                }
            }
            if (numberBeforeDeletion == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductListItems", "IDS_ErrorMessage_No_Check"), false, true);
                return;
            }
            numberBeforeDeletion = ProductCatalogManager.RemoveItemsFromProductList(GetRequestpListId, pListItemIds);
            this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("ProductListItems", "IDS_Message_Delete_Success_Number"), new object[] {
                numberBeforeDeletion }), true);
            BindData();
        }

        /// <summary>
        /// Paging restarts at the first page so the new search results are not shown at an old page
        /// index.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.pager.PageIndex = 0;
            this.BindSearchProduct();
        }

        private void pager_IndexChanged(object sender, System.EventArgs e)
        {
            this.BindSearchProduct();
        }

        /// <summary>
        /// Checked catalog rows become list items with display sequences numbered in row order; for
        /// example three checked rows get 0, 1 and 2.
        /// </summary>
        private void btnAddProduct_Click(object sender, EventArgs e)
        {
            IList<ProductListItemInfo> listItems = new List<ProductListItemInfo>();
            int itemDisplaySequence = 0;
            CheckBox checkBox;
            int productListId = HiContext.Current.GetIntFromQueryString("pListId", 0);
            foreach (GridViewRow row in grdProducts.Rows)
            {
                checkBox = (CheckBox)row.FindControl("checkboxCol");
                if (checkBox.Checked)
                {
                    int productId = Convert.ToInt32(grdProducts.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    ProductListItemInfo item = new ProductListItemInfo(productListId, productId, "", itemDisplaySequence);
                    listItems.Add(item);
                    itemDisplaySequence++;
                }
            }

            // With nothing checked, nothing is added and neither grid is rebound.
            if (itemDisplaySequence > 0)
            {
                itemDisplaySequence = ProductCatalogManager.AddItemsToProductList(GetRequestpListId, listItems);

                BindData();
            }
        }

        /// <summary>
        /// Moves one list item down (Fall) or up (Rise) by passing its two data key values to the
        /// manager, then rebinds the list grid.
        /// </summary>
        private void grdProductListItems_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Sort") return;

            int rowIndex = (((GridViewRow)(((Control)e.CommandSource).NamingContainer)).RowIndex);
            switch (e.CommandName)
            {
                case "Fall":
                    if (rowIndex != grdProductListItems.Rows.Count)
                    {
                        ProductCatalogManager.DescProductListItem((int)grdProductListItems.DataKeys[rowIndex].Values[0], (int)grdProductListItems.DataKeys[rowIndex].Values[1]);
                        BindData();
                    }
                    break;
                case "Rise":
                    // The first row isn't moved up.
                    if (rowIndex != 0)
                    {
                        ProductCatalogManager.AscProductListItem((int)grdProductListItems.DataKeys[rowIndex].Values[0], (int)grdProductListItems.DataKeys[rowIndex].Values[1]);
                        BindData();
                    }
                    break;
                default:
                    break;
            }
        }

        private void lbtnAddItems_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Removes the one item on the clicked row, and refreshes the grid and shows a message only
        /// when exactly one item is reported removed.
        /// </summary>
        private void grdProductListItems_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            IList<int> productsId = new List<int>();

            productsId.Add((int)grdProductListItems.DataKeys[e.RowIndex].Values[0]);
            if (ProductCatalogManager.RemoveItemsFromProductList(GetRequestpListId, productsId) == 1)
            {
                BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductListItems", "IDS_Message_Delete_Success"), true);
            }
        }

        /// <summary>
        /// Builds a catalog query for common-auction products from the keyword box, category
        /// dropdown, pager and grid sort state, with the page size fixed at 9.
        /// </summary>
        private void BindSearchProduct()
        {
            ProductQuery query = new ProductQuery();
           string[] keywords = null;
            string separator = "$";
            IList<string> productKeywords = new List<string>();
            if (this.txtSearchText != null && this.txtSearchText.Text.Trim().Length > 0)
            {
                // Each run of whitespace becomes "$" before the split, so a "$" typed by the user
                // also separates keywords; for example "red  wool$coat" gives "red", "wool" and
                // "coat". Empty pieces, which come from consecutive "$" in the input, are dropped.
                keywords = Regex.Replace(this.txtSearchText.Text.Trim(), @"\s+", separator).Split(separator.ToCharArray());
                foreach (string keyword in keywords)
                {
                    if (!string.IsNullOrEmpty(keyword))
                    {
                        productKeywords.Add(keyword);
                    }
                }
            }
            query.Keywords = productKeywords;
            query.CategoryId = this.dropCategories.SelectedValue;
            query.AuctionType = AuctionType.Common;
            query.Page.PageSize = 9;
            query.Page.PageIndex = pager.PageIndex;
            query.Page.IsCount = true;
            // The pager gets the same page size as the query so that its page count matches the
            // rows returned.
            pager.PageSize = query.Page.PageSize;
            query.Page.SortBy = grdProducts.SortOrderBy;
            query.Page.SortOrder = grdProducts.SortOrder;

            RecordTable table = ProductCatalog.GetProducts(query);
            this.grdProducts.DataSource = table.Items;
            this.grdProducts.DataBind();
            pager.TotalRecords = currentPage.TotalRecords = table.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
        }

        /// <summary>
        /// EnsureChildControls makes sure the skin's controls exist before the grid is used.
        /// </summary>
        private void BindData()
        {
            EnsureChildControls();

            // Without pListId the grid is bound to null and shows no rows; a pListId that isn't
            // positive makes GetRequestpListId throw instead.
            if (Page.Request.QueryString["pListId"] != null)
            {
                ProductListInfo productIdList = ProductCatalogManager.GetProductList(GetRequestpListId);
                this.grdProductListItems.DataSource = productIdList.ProductListItems;
                this.grdProductListItems.DataBind();
                Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
            }
            else
            {
                this.grdProductListItems.DataSource = null;
                this.grdProductListItems.DataBind();
            }
        }

        /// <summary>
        /// Reads pListId through SafeInt with a default of 0 and throws ResourceNotFoundException
        /// for any result that isn't positive, so every caller needs a valid list ID in the query
        /// string.
        /// </summary>
        protected int GetRequestpListId
        {
            get
            {
                int i = Globals.SafeInt(Page.Request.QueryString["pListId"], 0);
                if (i > 0)
                    return i;
                else
                    throw new ResourceNotFoundException();
            }
        }
    }
}
