/*
 * Provides the admin page for one quantity-discount promotion, picked by the activityId query
 * string. One grid shows the products attached to the promotion; a second grid shows a paged,
 * filtered product search from which products are added. On the first request the control requires
 * activityId, then binds categories, the search grid and the attached grid in that order. The
 * delete and add handlers loop over the checked rows, call SalesManager once per row, and rebind
 * the attached grid only when at least one call succeeds. Every message is read from the
 * PromoteSaleProducts resource class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [System.Web.UI.ParseChildren(true)]
    [PrivilegeCheck(Resource.PromoteSales)]
    public class QuantityDiscountProduct : AdminFramedTemplatedWebControl
    {
        private Literal lblCurrentPromote;
        private GridView grdPromoteSales;
        private ImageLinkButton lbtnDeleteCheck;

        private HtmlTable tableTypes;
        /// <summary>
        /// Its selected value is saved for the whole activity by the change-type handler, and is
        /// also the type stamped on each product added from the search grid.
        /// </summary>
        private PromoteSaleProductTypeRadioButtonList radioProductType;
        private Button btnChangePromoteSaleProductType;

        private TextBox txtSearchText;
        private ProductCategoriesDropDownList dropCategories;


        private Button btnSearch;
        private CustomGridView grdProducts;

        private Pager pager;
        private CurrentPage currentPage;
        private IButton btnAddProduct;

        protected override void OnInit(EventArgs e)
        {
            // With no SkinName set, the control loads its default quantity-discount skin; all
            // FindControl lookups below search that skin.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-QuantityDiscountProduct.ascx";
            }
            else
                this.ExternalSkinFileName = SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // A skin that lacks one of these IDs leaves the field null, and subscribing to its
            // events below then throws NullReferenceException.
            lblCurrentPromote = (Literal)FindControl("lblCurrentPromote");
            grdPromoteSales = (GridView)FindControl("grdPromoteSales");
            lbtnDeleteCheck = (ImageLinkButton)this.FindControl("lbtnDeleteCheck");
            tableTypes = (HtmlTable)FindControl("tableTypes");
            radioProductType = (PromoteSaleProductTypeRadioButtonList)FindControl("radioProductType");
            btnChangePromoteSaleProductType = (Button)FindControl("btnChangePromoteSaleProductType");

            txtSearchText = (TextBox)FindControl("txtSearchText");
            dropCategories = (ProductCategoriesDropDownList)FindControl("dropCategories");
            btnSearch = (Button)FindControl("btnSearch");
            grdProducts = (CustomGridView)FindControl("grdProducts");
            btnAddProduct = ButtonManager.Create(FindControl("btnAddProduct"));
            pager = (Pager)FindControl("pager");
            currentPage = (CurrentPage)FindControl("currentPage");

            // Handlers are wired on every request, because postback events only fire for handlers
            // attached again on that request.
            lbtnDeleteCheck.Click += new EventHandler(lbtnDeleteCheck_Click);
            btnChangePromoteSaleProductType.Click += new EventHandler(btnChangePromoteSaleProductType_Click);

            btnAddProduct.Click += new EventHandler(btnAddProduct_Click);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            btnSearch.Click += new EventHandler(btnSearch_Click);

            // Initial binding happens on the first load only; on postbacks the grids come back
            // from view state.
            if (!Page.IsPostBack)
            {
                if (Page.Request.QueryString["activityId"] == null)
                {
                    throw new ResourceNotFoundException();
                }

                dropCategories.DataBind();
                BindSearChProduct();
                BindPromoteSaleProduct();
            }

            // Runs on every request so the checkbox column's client script survives postbacks.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        private void BindPromoteSaleProduct()
        {
            // A non-numeric activityId becomes 0 through SafeInt instead of throwing.
            int activityId = Globals.SafeInt(Page.Request.QueryString["activityId"].ToString(), 0);
            DataTable data = Sales.GetPromoteSalesProduct(activityId);
            grdPromoteSales.DataSource = data;
            grdPromoteSales.DataBind();

            // The type table appears only when products are attached, and it shows the Type of the
            // first attached row as the activity's type.
            if (data != null && data.Rows.Count > 0)
            {
                tableTypes.Visible = true;
                // The unboxing cast requires the Type column's value to be of the enum's
                // underlying type.
                radioProductType.SelectedValue = (PromoteSalesProductType)data.Rows[0]["Type"];
            }
            else
            {
                tableTypes.Visible = false;
            }
            PromoteSalesInfo ActiviInfo = Sales.GetPromote(activityId);
            // The promotion returned by Sales.GetPromote is dereferenced without a check, and its
            // name fills {0} of the heading text.
            lblCurrentPromote.Text = string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("PromoteSaleProducts", "IDS_Literal_CurrentPromote"), ActiviInfo.Name);
        }

        private void lbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            int activityId = Globals.SafeInt(Page.Request.QueryString["activityId"].ToString(), 0);
            CheckBox checkboxCol;
            int checkboxSelectedCount = 0;
            int successCount = 0;
            PromoteSalesProductInfo promotrSaleProductInfo = null;

            foreach (GridViewRow row in grdPromoteSales.Rows)
            {
                checkboxCol = row.FindControl("checkboxCol") as CheckBox;
                if (checkboxCol.Checked == true)
                {
                    checkboxSelectedCount++;

                    // SafeInt maps a non-numeric data key to product id 0, and the deletion always
                    // passes AllProducts as the type.
                    promotrSaleProductInfo = new PromoteSalesProductInfo(activityId, Globals.SafeInt(grdPromoteSales.DataKeys[row.RowIndex].Value.ToString(), 0), PromoteSalesProductType.AllProducts);
                    if (SalesManager.DeletePromoteSalesProduct(promotrSaleProductInfo) == PromoteSalesProductActionStatus.Success)
                    {
                        successCount++;
                    }
                }
            }

            // Nothing checked gives a warning, nothing deleted gives an error, and otherwise the
            // grid is rebound. For example, 4 checked with 1 deleted shows the success message,
            // and the 3 failures go unreported.
            if (checkboxSelectedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSaleProducts", "IDS_Message_DeletePromoteSaleProducts_Uncheck"), false, true);
                return;
            }

            if (successCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSaleProducts", "IDS_Message_DeletePromoteSaleProducts_Error"), false, true);
                return;
            }

            this.BindPromoteSaleProduct();
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSaleProducts", "IDS_Message_DeletePromoteSaleProducts_Success"), true);
        }

        private void btnChangePromoteSaleProductType_Click(object sender, EventArgs e)
        {
            int activityId = Globals.SafeInt(Page.Request.QueryString["activityId"].ToString(), 0);
            // Any positive count returned counts as success; no grid is rebound after the change.
            if (SalesManager.SetPromotProductType(activityId, radioProductType.SelectedValue) > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSaleProducts", "IDS_Message_SetPromoteSaleProductType_Success"), true);
                return;
            }

            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSaleProducts", "IDS_Message_SetPromoteSaleProductType_Error"), false);
        }

        private void btnAddProduct_Click(object sender, EventArgs e)
        {
            int activityId = Globals.SafeInt(Page.Request.QueryString["activityId"].ToString(), 0);

            int successCount = 0;
            int selectCount = 0;
            int productId = 0;
            CheckBox checkboxCol;
            PromoteSalesProductInfo promoteSalesProductItem;
            PromoteSalesProductActionStatus createStatus;

            foreach (GridViewRow row in grdProducts.Rows)
            {
                checkboxCol = row.FindControl("checkboxCol") as CheckBox;
                if (checkboxCol.Checked == true)
                {
                    selectCount++;
                    // int.Parse throws FormatException on a non-numeric key, whereas the delete
                    // handler falls back to 0.
                    productId = int.Parse(grdProducts.DataKeys[row.RowIndex].Value.ToString(), CultureInfo.InvariantCulture);

                    promoteSalesProductItem = new PromoteSalesProductInfo(activityId, productId, radioProductType.SelectedValue);
                    createStatus = SalesManager.CreatePromoteSalesProduct(promoteSalesProductItem);
                    if (createStatus == PromoteSalesProductActionStatus.Success)
                        successCount++;
                }

            }
            // For example, 2 checked and 0 created shows AddProductError; 2 checked and 1 created
            // rebinds and formats 1 into {0}.
            if (selectCount == 0)
            {
                ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("PromoteSaleProducts", "IDS_Message_UnCheckProducct")), false, true);
            }
            else if (successCount != 0)
            {
                this.BindPromoteSaleProduct();
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("PromoteSaleProducts", "IDS_Message_AddProduct"), successCount), true);
            }
            else
                ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("PromoteSaleProducts", "IDS_Message_AddProductError")), false);
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearChProduct();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Resets to the first page so a new filter never opens at an index left over from
            // earlier results.
            pager.PageIndex = 0;
            this.BindSearChProduct();
        }

        private void BindSearChProduct()
        {
            ProductQuery query = new ProductQuery();
            String[] searchWords = null;
            const string Separator = "$";
            IList<string> keywords = new List<string>();
            // Whitespace runs become "$" and the text is then split on "$". For example, " lamp
            // desk " becomes ["lamp","desk"]. A typed "$" also splits, and the empty pieces are
            // dropped.
            if (this.txtSearchText != null && this.txtSearchText.Text.Trim().Length > 0)
            {
                searchWords = Regex.Replace(this.txtSearchText.Text.Trim(), @"\s+", Separator).Split(Separator.ToCharArray());
                foreach (string word in searchWords)
                {
                    if (!string.IsNullOrEmpty(word))
                    {
                        keywords.Add(word);
                    }
                }
            }

            query.Keywords = keywords;

            query.CategoryId = this.dropCategories.SelectedValue;
            query.AuctionType = AuctionType.All;
            // A fixed size of 9 is shared with the pager so both count pages the same way.
            query.Page.PageSize = 9;
            query.Page.PageIndex = pager.PageIndex;
            // IsCount makes GetProducts return TotalRecords, which drives the pager.
            query.Page.IsCount = true;
            pager.PageSize = query.Page.PageSize;

            query.Page.SortBy = this.grdProducts.SortOrderBy;
            query.Page.SortOrder = this.grdProducts.SortOrder;
            RecordTable table = ProductCatalog.GetProducts(query);
            this.grdProducts.DataSource = table.Items;
            this.grdProducts.DataBind();

            // The new total is assigned before CalculateTotalPages runs, so the page count
            // reflects this query's results.
            pager.TotalRecords = currentPage.TotalRecords = table.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;

        }
    }
}
