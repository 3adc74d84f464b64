/*
 * Shows the inventory rows of the product named by the productId query string, with paging, a
 * due-time filter and row deletion. AttachChildControls finds the skin's child controls and wires
 * their events. On the first request it also sets the default due time, checks the product through
 * LoadProduct and binds the grid. BindData is the one routine that queries ProductCatalogManager
 * with the query-string product id, the calendar date and the pager index, then refreshes the
 * grid, pager and page counter. Search, paging and both delete paths end in BindData. Row binding
 * masks the lblNumero and lblPassWord labels down to their last three characters.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Calendar = Lanvoza.Web.Controls.Calendar;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// The PrivilegeCheck attribute ties this control to the ADMIN_DigitInventoryItem resource.
    /// </summary>
    [PrivilegeCheck(Resource.ADMIN_DigitInventoryItem)]
    [ParseChildren(true)]
    public class DigitInventoryItem : AdminFramedTemplatedWebControl
    {
        private Label lblProductName;
        /// <summary>
        /// Due-time filter whose selected date BindData copies into the query.
        /// </summary>
        private Calendar calDueTime;
        private IButton btnSearch;
        private GridView grdDigitCardItem;
        /// <summary>
        /// Receives the total record count, total pages and page index that BindData copies from
        /// the pager.
        /// </summary>
        private CurrentPage currentPage;
        private Pager pager;
        private IButton lkbAddProductCard;
        private IButton lkbDelectCheck;

        /// <summary>
        /// A SkinName set on the control replaces the default skin path, and the choice is made
        /// before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = @"Admin/ProductCatalog/Skin-DigitInventoryItem.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        /// <summary>
        /// The ids passed to FindControl must match the controls declared in the skin file, and
        /// each cast requires that control type.
        /// </summary>
        protected override void AttachChildControls()
        {
            lblProductName = (Label)FindControl("lblProductName");
            currentPage = (CurrentPage)FindControl("currentPage");
            pager = (Pager)FindControl("pager");
            btnSearch = ButtonManager.Create(FindControl("btnSearch"));
            calDueTime = (Calendar)FindControl("calDueTime");
            grdDigitCardItem = (GridView)FindControl("grdDigitCardItem");
            lkbAddProductCard = ButtonManager.Create(FindControl("lkbAddProductCard"));
            lkbDelectCheck = ButtonManager.Create(FindControl("lkbDelectCheck"));
            // Handlers are attached on every request, postbacks included, so button, pager and
            // grid events can be raised; data loading happens only on the first request.
            grdDigitCardItem.RowDataBound += new GridViewRowEventHandler(grdDigitCardItem_RowDataBound);
            lkbAddProductCard.Click += new EventHandler(lkbAddProductCard_Click);
            btnSearch.Click += new EventHandler(btnSearch_Click);
            lkbDelectCheck.Click += new EventHandler(lkbDelectCheck_Click);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            grdDigitCardItem.RowDeleting += new GridViewDeleteEventHandler(grdDigitCardItem_RowDeleting);
            if (!Page.IsPostBack)
            {
                // Gives the last second of the same calendar day one year ahead, so a request at
                // 10:15 yields next year's date at 23:59:59. Parse and ToShortDateString both use
                // the current culture.
                calDueTime.SelectedDate = DateTime.Parse(DateTime.Now.AddYears(1).ToShortDateString() + " 23:59:59");
                // LoadProduct runs before BindData and throws for a missing or wrong-type product,
                // so in that case the grid is never bound.
                LoadProduct();
                BindData();
            }
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Deletes the rows whose checkbox is ticked. Values[0] of each checked row is collected,
        /// while productId is overwritten on every row, so after the loop it holds the last row's
        /// value. That product id and all collected ids go to RemoveDigitInventoryItem in one call.
        /// </summary>
        void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            IList<long> ids = new List<long>();
            int successNum = 0;
            int productId = 0;
            CheckBox checkbox;
            foreach (GridViewRow row in grdDigitCardItem.Rows)
            {
                checkbox = (CheckBox)row.FindControl("checkboxCol");
                // Each row's DataKeys carries two values: index 0 is read as a long item id and
                // index 1 as an int product id.
                productId = Convert.ToInt32(grdDigitCardItem.DataKeys[row.RowIndex].Values[1], CultureInfo.InvariantCulture);
                if (checkbox.Checked)
                {
                    ids.Add(Convert.ToInt64(grdDigitCardItem.DataKeys[row.RowIndex].Values[0], CultureInfo.InvariantCulture));
                    successNum++;
                }
            }
            // With no box ticked, nothing is removed and the No_Check message is shown instead.
            if (ids.Count > 0)
            {
                // successNum is replaced by the count the manager returns; the success message is
                // shown whatever that count is.
                successNum = ProductCatalogManager.RemoveDigitInventoryItem(productId, ids);
                BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("DigitInventoryItem", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("DigitInventoryItem", "IDS_ErrorMessage_No_Check"), false, true);
            }
        }

        void lkbAddProductCard_Click(object sender, EventArgs e)
        {
            // SafeInt is given 0 as the fallback, and that value is formatted into the
            // admin_addproductCard URL for the redirect.
            int productId = Globals.SafeInt(Page.Request.QueryString["productId"], 0);
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_addproductCard", productId));
        }

        void grdDigitCardItem_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The key is unboxed straight to long, so Values[0] must hold a boxed long here,
            // unlike the Convert call used for bulk delete.
            long id = (long)grdDigitCardItem.DataKeys[e.RowIndex].Values[0];
            // This single-id overload returns a bool; the grid is rebound only when it reports
            // success.
            if (ProductCatalogManager.RemoveDigitInventoryItem(id))
            {
                BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("DigitInventoryItem", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("DigitInventoryItem", "IDS_ErrorMessage_Delete_Error"), false);
            }
        }

        /// <summary>
        /// 格式化列表中的数据
        /// </summary>
        void grdDigitCardItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped; only data rows carry the two labels.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label lblNumero = (Label)e.Row.FindControl("lblNumero");
                Label lblPassWord = (Label)e.Row.FindControl("lblPassWord");
                // Masks all but the last three characters: "1234567" (length 7) gets 4 stars plus
                // "567", giving "****567". Text of three or fewer characters is left as it is.
                if (lblNumero.Text.Length > 3)
                {
                    string lblNumeroStr = string.Empty;
                    for (int i = 0; i < (lblNumero.Text.Length - 3); i++)
                    {
                        lblNumeroStr += "*";
                    }

                    lblNumero.Text = lblNumeroStr + lblNumero.Text.Substring(lblNumero.Text.Length - 3);
                }
                // The same masking rule applies to the password label.
                if (lblPassWord.Text.Length > 3)
                {
                    string lblPasswordStr = string.Empty;
                    for (int i = 0; i < (lblPassWord.Text.Length - 3); i++)
                    {
                        lblPasswordStr += "*";
                    }

                    lblPassWord.Text = lblPasswordStr + lblPassWord.Text.Substring(lblPassWord.Text.Length - 3);
                }
            }
        }

        /// <summary>
        /// The pager already holds the new index, and BindData reads it back into the query.
        /// </summary>
        void pager_IndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

        void btnSearch_Click(object sender, EventArgs e)
        {
            // The pager index is set to -1 before rebinding, and BindData copies whatever
            // pager.PageIndex then returns into the query and the counter.
            pager.PageIndex = -1;
            BindData();
        }

        /// <summary>
        /// The page size is fixed at 20 and pushed to the pager, so CalculateTotalPages works from
        /// the same size the query used.
        /// </summary>
        private void BindData()
        {
            Pagination page = new Pagination() { PageSize = 20 };
            DigitInventoryQuery query = new DigitInventoryQuery();
            query.Page = page;
            query.ProductId = Globals.SafeInt(Page.Request.QueryString["productId"], 0);
            // SelectedDate is nullable, so .Value throws InvalidOperationException if the calendar
            // holds no date.
            query.DueTime = calDueTime.SelectedDate.Value;
            pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pager.PageIndex;
            RecordSet<long, DigitInventoryItemInfo> resultSet = ProductCatalogManager.GetDigitInventoryList(query);
            grdDigitCardItem.DataSource = resultSet.Items;
            grdDigitCardItem.DataBind();
            // The chained assignment gives the pager and the page counter the same total.
            pager.TotalRecords = currentPage.TotalRecords = resultSet.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
            // Client checkbox events are registered again after rebinding, so the new rows get
            // them too.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Loads the product named in the query string and shows its name. A null product and a
        /// product whose type is not CartoLinkProduct each throw ResourceNotFoundException, with a
        /// resource message formatted with the product id.
        /// </summary>
        private void LoadProduct()
        {
            int productId = Globals.SafeInt(Page.Request.QueryString["productId"], 0);
            ProductInfo product = ProductCatalog.GetProductDetails(productId, true);
            if (product == null)
            {
                string productIsNullErrorMsg = HttpContext.GetGlobalResourceObject("DigitInventoryItem", "IDS_ErrorMessage_ProductNotFound") as string;
                throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, productIsNullErrorMsg, new object[] { productId }));
            }
            if (product.ProductType != ProductType.CartoLinkProduct)
            {
                string productTypeErrorMsg = HttpContext.GetGlobalResourceObject("DigitInventoryItem", "IDS_ErrorMessage_ProductType") as string;
                throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, productTypeErrorMsg, new object[] { productId }));
            }

            lblProductName.Text = product.ProductName;
        }
    }
}
