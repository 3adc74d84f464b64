/*
 * Lets an agent set a price per product for one member rank, with the rank id taken from the
 * rankId query string. BindData runs the search control's paged query, excluding auction items,
 * and binds one product per grid row. Paging, searching and saving all end in that rebind. Saving
 * collects each checked row's typed price and sends the list in one call.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Globalization;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
    public class AgentSetProductMemberPrice : AgentTemplatedWebControl
    {
        #region 控件声明

        /// <summary>
        /// Product grid whose DataKeys hold product ids; each row carries the checkboxCol check box
        /// and txtPrice text box read when saving.
        /// </summary>
        private GridView grdProduct;
        private IButton btnOk;
        private AgentProductSearch productSearch;
        private CurrentPage currentPage;
        private ASPNET.WebControls.Pager pager;
        private Label lblMemberRank;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                ExternalSkinFileName = "Agent/Skin-AgentSetProductMemberPrice.ascx";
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
            this.grdProduct = (GridView)this.FindControl("grdProduct");
            this.productSearch = (AgentProductSearch)this.FindControl("productSearch");
            this.btnOk = ButtonManager.Create(this.FindControl("btnOk"));
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.lblMemberRank = (Label)this.FindControl("lblMemberRank");
            // Handlers are attached on every request so postback events from search, button and
            // pager reach this control.
            this.productSearch.ReSearch += new AgentProductSearch.ReSearchEventHandler(productSearch_ReSearch);
            this.btnOk.Click += new EventHandler(btnOk_Click);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            if (!Page.IsPostBack)
            {
                // On first load a zero rank id redirects to the rank list; otherwise the rank name
                // is shown and data bound, and on postback the label keeps its text through view
                // state.
                if (GetRankId == 0)
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentMemberRanks"));
                }
                else
                {
                    lblMemberRank.Text = Member.GetMemberRank(GetRankId).Name.ToString();
                    BindData();
                }
            }
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);//为checkbox添加点击事件
        }

        void pager_IndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            IList<ProductMemberPriceInfo> MemberPrice = new List<ProductMemberPriceInfo>();
            int productCount = 0;
            // Only checked rows on the grid's current page are turned into entries.
            foreach (GridViewRow row in grdProduct.Rows)
            {
                CheckBox cbx = (CheckBox)row.FindControl("checkboxCol");
                if (cbx.Checked)
                {
                    // Convert.ToInt32 throws if the key cannot be converted, whereas the trimmed
                    // price goes to SafeDecimal with 0 as the fallback value.
                    int productId = Convert.ToInt32(grdProduct.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    TextBox priceTextBox = (TextBox)row.FindControl("txtPrice");
                    ProductMemberPriceInfo priceInfo = new ProductMemberPriceInfo(GetRankId, productId, Globals.SafeDecimal(priceTextBox.Text.Trim(), 0));
                    MemberPrice.Add(priceInfo);
                    productCount++;
                }
            }
            // With nothing checked, the error message is shown and no save call is made.
            if (productCount == 0)
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("SetProductMemberPrice", "IDS_ErrorMessage_PleaseCheck"), false);
                return;
            }
            // productCount is reused here and now holds the count returned by the save call, which
            // the success message shows; rebinding first makes the grid show the stored prices.
            productCount = AgentControlPanel.SaveProductMemberPriceSettings(GetRankId, MemberPrice);
            BindData();
            this.ShowMessage(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SetProductMemberPrice", "IDS_Message_Add_Success_Number"), new object[] { productCount }), true);
        }

        void productSearch_ReSearch(object sender, EventArgs e)
        {
            BindData();
        }

        private void BindData()
        {
            // The page index flows from pager to query while the page size flows from query to
            // pager.
            ProductQuery query = productSearch.Item;
            pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pager.PageIndex;
            query.AuctionType =  Lanvoza.Common.AuctionType.None;//拍卖商品不允许参与会员价设置

            RecordTable productMemberPrice = Sales.GetProductMemberPriceSettings(GetRankId, query);
            this.grdProduct.DataSource = productMemberPrice.Items;
            this.grdProduct.DataBind();
            // Pager and CurrentPage get the same total before CalculateTotalPages is called.
            pager.TotalRecords = currentPage.TotalRecords = productMemberPrice.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);//为checkbox添加点击事件
        }

        protected int GetRankId
        {
            // Read from the query string on every access; 0 means no rank, as the first-load
            // redirect shows.
            get { return Globals.SafeInt(Page.Request.QueryString["rankId"], 0); }
        }
    }
}
