/*
 * Lets an agent set one template price per product for the price template named by the templetId
 * query string. GetProductTempletPrice runs the search control's query with the pager's page and
 * the grid's sort settings, then binds one product per row. Searching, paging, the grid's
 * ReBindData event and saving all end in that rebind. Saving collects each checked row's price and
 * sends the list in one call.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using System.Collections.Generic;
using System.Globalization;

namespace Lanvoza.Business.Controls
{
    public class AgentSetProductTempletPrice : AgentTemplatedWebControl
    {
        #region 控件声明

        /// <summary>
        /// Product grid that supplies sort column and direction and raises ReBindData; its DataKeys
        /// hold product ids.
        /// </summary>
        private CustomGridView grdSetProductTempletPrice;
        private ASPNET.WebControls.Pager pager;
        private CurrentPage currentPage;
        private Label lblPriceTemplet;
        private AgentProductSearch productSearch;
        private IButton btnSetProductTempletPrice;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                ExternalSkinFileName = "Agent/Skin-AgentSetProductTempletPrice.ascx";
            }
            else
            {
                ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        #endregion

        protected override void AttachChildControls()
        {
            this.grdSetProductTempletPrice = (CustomGridView)this.FindControl("grdSetProductTempletPrice");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.lblPriceTemplet = (Label)this.FindControl("lblPriceTemplet");
            this.productSearch = (AgentProductSearch)this.FindControl("productSearch");
            this.btnSetProductTempletPrice = ButtonManager.Create(this.FindControl("btnSetProductTempletPrice"));

            // Handlers are attached on every request so postback events from grid, search, button
            // and pager reach this control.
            this.grdSetProductTempletPrice.ReBindData += new CustomGridView.ReBindDataEventHandler(grdSetProductTempletPrice_ReBindData);
            this.productSearch.ReSearch += new AgentProductSearch.ReSearchEventHandler(productSearch_ReSearch);
            this.btnSetProductTempletPrice.Click += new EventHandler(btnSetProductTempletPrice_Click);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            this.lblPriceTemplet.Text = Sales.GetPriceTemplet(GetTempletId).Name.ToString();
            // On first load a zero template id redirects to the template list, otherwise the first
            // page is bound.
            if (!Page.IsPostBack)
            {
                if (GetTempletId != 0)
                {
                    GetProductTempletPrice();
                }
                else
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentManagePriceTemplets"));
                }
            }
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);//为checkbox添加点击事件
        }

        private void grdSetProductTempletPrice_ReBindData(object sender)
        {
            GetProductTempletPrice();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            GetProductTempletPrice();
        }

        private void btnSetProductTempletPrice_Click(object sender, EventArgs e)
        {
            IList<ProductTempletPriceInfo> templetPrices = new List<ProductTempletPriceInfo>();
            int checkedCount = 0;
            int savedCount = 0;
            // Only rows on the grid's current page are visited.
            foreach (GridViewRow row in grdSetProductTempletPrice.Rows)
            {
                CheckBox cbx = (CheckBox)row.FindControl("checkboxCol");
                if (cbx.Checked)
                {
                    checkedCount += 1;
                    // Convert.ToInt32 throws if the key cannot be converted; the trimmed price
                    // goes to SafeDecimal with 0 as the fallback value.
                    int productId = Convert.ToInt32(grdSetProductTempletPrice.DataKeys[row.RowIndex].Value.ToString(), CultureInfo.InvariantCulture);
                    TextBox textbox = (TextBox)row.FindControl("txtTempletPrice");
                    decimal templetPrice = Globals.SafeDecimal(textbox.Text.Trim(), 0);
                    // Negative prices are dropped while the row still counts as checked; three
                    // checked rows priced 10, -5 and 0 send two entries, and the no-check message
                    // stays hidden even when every price is negative.
                    if (templetPrice >= 0)
                    {
                        ProductTempletPriceInfo priceInfo = new ProductTempletPriceInfo(GetTempletId, productId, templetPrice);
                        templetPrices.Add(priceInfo);
                    }
                }
            }
            // With nothing checked, the error message is shown and no save call is made.
            if (checkedCount == 0)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("SetProductTempletPrice", "IDS_ErrorMessage_SavePrice_NoCheck"), false);
                return;
            }
            // The message shows the count returned by the save call, not checkedCount; the rebind
            // afterwards shows the stored prices.
            savedCount = AgentControlPanel.SaveProductTempletPriceSettings(GetTempletId, templetPrices);
            this.ShowMessage(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SetProductTempletPrice", "IDS_Message_SavePrice_Success"), new object[] { savedCount }), true);
            GetProductTempletPrice();

        }

        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            GetProductTempletPrice();
        }
        //根据查询条件获取所有商品
        public void GetProductTempletPrice()
        {
            RecordTable productSet = new RecordTable();
            ProductQuery query = this.productSearch.Item;
            // The page size flows from query to pager and the page index from pager to query.
            pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pager.PageIndex;
            // Sort column and direction are read from the grid on every bind, so paging, searching
            // and saving keep the current sort.
            query.Page.SortBy = grdSetProductTempletPrice.SortOrderBy;
            query.Page.SortOrder = grdSetProductTempletPrice.SortOrder;
            productSet = Sales.GetProductTempletPriceSettings(GetTempletId, query);
            this.grdSetProductTempletPrice.DataSource = productSet.Items;
            this.grdSetProductTempletPrice.DataBind();
            // Pager and CurrentPage get the same total before CalculateTotalPages is called.
            pager.TotalRecords = currentPage.TotalRecords = productSet.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);//为checkbox添加点击事件
        }

        protected int GetTempletId
        {
            // Read from the query string on every access; 0 means no template, as the first-load
            // redirect shows.
            get { return Globals.SafeInt(Page.Request.QueryString["templetId"], 0); }
        }
    }
}
