/*
 * Shows a paged, sortable, searchable product list for the price template named by the templetId
 * query string, and saves a template price for each checked product. GetProductTempletPrice builds
 * the query from the search control, pager and grid sort, fetches the records, and updates the
 * pager and page indicator. It runs on the first request, on a search, on a page change, when the
 * grid asks for a rebind, and after a save. The save handler collects a price record for each
 * checked row with a non-negative price and stores them in one call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.ProductAttribute)]
    public class SetProductTempletPrice : AdminFramedTemplatedWebControl
    {
        #region Web 窗体控件声明
        private CustomGridView grdSetProductTempletPrice;
        private ASPNET.WebControls.Pager pager;
        private Lanvoza.Web.Controls.CurrentPage currentPage;

        private System.Web.UI.WebControls.Label lblPriceTemplet;
        private ProductSearch productSearch;

        private IButton btnSetProductTempletPrice;
        #endregion

        protected override void OnInit(System.EventArgs e)
        {
            if (this.SkinName == null)
                this.ExternalSkinFileName = "Admin/Sales/Skin-SetProductTempletPrice.ascx";
            else
                this.ExternalSkinFileName = this.SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdSetProductTempletPrice = (CustomGridView)this.FindControl("grdSetProductTempletPrice");
            this.pager = (Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.lblPriceTemplet = (System.Web.UI.WebControls.Label)this.FindControl("lblPriceTemplet");
            this.productSearch = (ProductSearch)this.FindControl("productSearch");
            this.btnSetProductTempletPrice = ButtonManager.Create(FindControl("btnSetProductTempletPrice"));

            grdSetProductTempletPrice.ReBindData += new CustomGridView.ReBindDataEventHandler(grdSetProductTempletPrice_ReBindData);
            productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(this.productSearch_ReSearch);
            btnSetProductTempletPrice.Click += new EventHandler(btnSetProductTempletPrice_Click);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            // The template name is shown only when the template is found.
            if (Sales.GetPriceTemplet(GetTempletId) != null)
                this.lblPriceTemplet.Text = Sales.GetPriceTemplet(GetTempletId).Name.ToString();
            if (!this.Page.IsPostBack)
            {
                // Without a usable templetId the first request goes back to the template list
                // instead of loading products.
                if (GetTempletId != 0)
                    GetProductTempletPrice();
                else
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_priceTemplet"));
            }
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }


        /// <summary>
        /// Called when the grid raises ReBindData; the reload picks up the grid's current
        /// SortOrderBy and SortOrder.
        /// </summary>
        private void grdSetProductTempletPrice_ReBindData(object sender)
        {
            this.GetProductTempletPrice();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            GetProductTempletPrice();
        }



        private void btnSetProductTempletPrice_Click(object sender, EventArgs e)
        {
            IList<ProductTempletPriceInfo> priceInfos = new List<ProductTempletPriceInfo>();
            int checkCount = 0;
            int count = 0;
            foreach (GridViewRow Rows in this.grdSetProductTempletPrice.Rows)
            {
                System.Web.UI.WebControls.CheckBox checkcolChk = (System.Web.UI.WebControls.CheckBox)Rows.FindControl("checkboxCol");
                if (checkcolChk.Checked)
                {
                    checkCount++;
                    // The product id comes from the row's DataKey; Convert.ToInt32 throws
                    // FormatException if the key is not an integer.
                    int productId = Convert.ToInt32(this.grdSetProductTempletPrice.DataKeys[Rows.RowIndex].Value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                    System.Web.UI.WebControls.TextBox txtTempletPrice = (System.Web.UI.WebControls.TextBox)Rows.FindControl("txtTempletPrice");
                    // A checked row with a negative price is left out of the save but still counts
                    // as checked. For example, three checked rows with one at -5 send two records.
                    decimal tPrice = Globals.SafeDecimal(txtTempletPrice.Text.Trim(), 0);
                    if (tPrice >= 0)
                    {
                        ProductTempletPriceInfo priceInfo = new ProductTempletPriceInfo(GetTempletId, productId, tPrice);
                        priceInfos.Add(priceInfo);
                    }
                }

            }
            // If no row is checked, nothing is saved and a resource message is shown.
            if (checkCount == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("SetProductTempletPrice", "IDS_ErrorMessage_SavePrice_NoCheck"), false, true);
                return;
            }
            else
            {
                // The returned count is formatted into the success message, and the grid is
                // reloaded to show the stored prices.
                count = SalesManager.SaveProductTempletPriceSettings(GetTempletId, priceInfos);
                ShowMsg(string.Format(System.Globalization.CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SetProductTempletPrice", "IDS_Message_SavePrice_Success"), new object[] { count }), true);
                GetProductTempletPrice();
            }
        }

        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            // Reloads with the pager's current page index.
            GetProductTempletPrice();
        }


        /// <summary>
        /// Page size flows from the search query to the pager, while page index and sort flow from
        /// the pager and grid into the query, so the fetch matches what the controls show.
        /// </summary>
        public void GetProductTempletPrice()
        {
            RecordTable DataTempletPrice = new RecordTable();
            ProductQuery query = productSearch.Item;
            pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pager.PageIndex;
            query.Page.SortBy = grdSetProductTempletPrice.SortOrderBy;
            query.Page.SortOrder = grdSetProductTempletPrice.SortOrder;
            DataTempletPrice = Sales.GetProductTempletPriceSettings(GetTempletId, query);
            grdSetProductTempletPrice.DataSource = DataTempletPrice.Items;
            grdSetProductTempletPrice.DataBind();
            // Both totals are set before TotalPages is computed from the pager.
            pager.TotalRecords = currentPage.TotalRecords = DataTempletPrice.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }


        /// <summary>
        /// 0 stands for a missing template.
        /// </summary>
        protected int GetTempletId
        {
            get { return Globals.SafeInt(Page.Request.QueryString["templetId"], 0); }
        }
    }
}
