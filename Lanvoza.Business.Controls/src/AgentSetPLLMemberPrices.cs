/*
 * Lets an agent set member-rank prices for product options, shown as a three-level grid of
 * products, their lookup lists and each list's items. The rank comes from the rankId query value,
 * and without one the first request redirects to the rank list. BindSearChProduct reads the
 * embedded search control's filters and the pager position, fetches one page of products with
 * child tables and binds the outer grid. Row events then bind the nested grids through DataSet
 * relations. A new search restarts at the first page, and paging rebinds. Saving collects each
 * ticked item with its typed price, stores them, reports the status and rebinds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class AgentSetPLLMemberPrices : AgentTemplatedWebControl
    {
        private GridView grdProducts;

        private AgentProductSearch productSearch;
        private ASPNET.WebControls.Pager pager;
        private CurrentPage currentPage;
        private IButton btnSave;
        private Label lblMemberRank;


        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                ExternalSkinFileName = "Agent/Skin-AgentSetPLLMemberPrices.ascx";
            }
            else
            {
                ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.grdProducts = (GridView)FindControl("grdProducts");
            // The embedded search control supplies filters through its Item property and signals
            // new searches with ReSearch.
            this.productSearch = (AgentProductSearch)FindControl("productSearch");

            this.pager = (ASPNET.WebControls.Pager)FindControl("pager");
            this.currentPage = (CurrentPage)FindControl("currentPage");
            this.btnSave = ButtonManager.Create(FindControl("btnSave"));

            this.lblMemberRank = (Label)FindControl("lblMemberRank");

            // RowCreated fires before RowDataBound for each row, so the nested grid's handler is
            // attached before grdProducts_RowDataBound binds that nested grid.
            this.grdProducts.RowCreated += new GridViewRowEventHandler(this.grdProducts_RowCreated);
            this.grdProducts.RowDataBound += new GridViewRowEventHandler(this.grdProducts_RowDataBound);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.productSearch.ReSearch += new AgentProductSearch.ReSearchEventHandler(this.productSearch_ReSearch);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);

            if (!Page.IsPostBack)
            {
                // GetRankId is 0 when rankId is missing or not a number, so the page leaves for
                // the rank list instead of binding.
                if (this.GetRankId == 0)
                {
                    string redirectUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentMemberRanks");
                    HttpContext.Current.Response.Redirect(redirectUrl);
                }
                else
                {
                    this.lblMemberRank.Text = Member.GetMemberRank(this.GetRankId).Name.ToString();
                    this.BindSearChProduct();
                }
            }

            // Registered on every request so the checkbox column's client script is present after
            // postbacks that do not rebind.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        private void grdProducts_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView optionsGridView = (GridView)e.Row.FindControl("grdProductOptions");
                optionsGridView.RowDataBound += new GridViewRowEventHandler(this.grdProductOptions_RowDataBound);
            }
        }

        private void grdProducts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView productsGridView = (GridView)e.Row.FindControl("grdProductOptions");
                DataRowView dr = (DataRowView)e.Row.DataItem;
                // Child rows come from the DataSet relation named ProductLookUpList, so the bound
                // table must belong to a DataSet that defines it.
                DataView dv = dr.CreateChildView("ProductLookUpList");
                productsGridView.DataSource = dv;
                productsGridView.DataBind();
            }
        }

        private void grdProductOptions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView productsGridView = (GridView)e.Row.FindControl("grdProductOptionsItem");
                DataRowView dr = (DataRowView)e.Row.DataItem;
                // The third level uses the relation ProductLookUpListItem in the same way.
                DataView dv = dr.CreateChildView("ProductLookUpListItem");
                productsGridView.DataSource = dv;
                productsGridView.DataBind();
            }
        }

        #region 事件
        private void btnSave_Click(object sender, EventArgs e)
        {
            IList<ProductLookupListMemberPriceInfo> agentPrice = new List<ProductLookupListMemberPriceInfo>();
            ProductLookupListMemberPriceInfo price = new ProductLookupListMemberPriceInfo();

            int checkedCount = 0;
            // Walks all three levels; data keys supply the product id, lookup list id and item
            // value id for each ticked item row.
            foreach (GridViewRow row in grdProducts.Rows)
            {
                GridView optionsGrid = (GridView)row.FindControl("grdProductOptions");
                decimal lookUpListItemMemberPrice = 0;
                foreach (GridViewRow optionRow in optionsGrid.Rows)
                {
                    int lookUpListId = Globals.SafeInt(optionsGrid.DataKeys[optionRow.RowIndex].Value.ToString(), 0);
                    GridView itemsGrid = (GridView)optionRow.FindControl("grdProductOptionsItem");
                    foreach (GridViewRow itemRow in itemsGrid.Rows)
                    {
                        CheckBox cbox = (CheckBox)itemRow.FindControl("checkboxCol");
                        if (cbox.Checked)
                        {
                            checkedCount++;
                            TextBox txtPrice = (TextBox)itemRow.FindControl("txtLookupListItemPrice");
                            // Each ticked row contributes its typed price, read through
                            // SafeDecimal with 0 as the default.
                            lookUpListItemMemberPrice = Globals.SafeDecimal(txtPrice.Text, 0);

                            int productId = Globals.SafeInt(grdProducts.DataKeys[row.RowIndex].Value.ToString(), 0);                            
                            int valueId = Globals.SafeInt(itemsGrid.DataKeys[itemRow.RowIndex].Value.ToString(), 0);
                            
                            // One record per ticked item: rank, product, lookup list, item value
                            // and price.
                            price = new ProductLookupListMemberPriceInfo(this.GetRankId, productId, lookUpListId, valueId, lookUpListItemMemberPrice);

                            agentPrice.Add(price);
                        }
                    }
                }
            }

            // checkedCount equals agentPrice.Count. With nothing ticked, nothing is sent to be saved.
            if (checkedCount == 0)
            {
                this.ShowMessage(HttpContext.GetGlobalResourceObject("ProductLookupListMemberPrices", "IDS_ErrorMessage_SaveProductLookupListMemberPrices_NoCheck") as string, false);
                return;
            }

            // The returned status is formatted into the success message with the invariant
            // culture.
            int status = AgentControlPanel.SaveLookupListMemberPriceSettings(this.GetRankId, agentPrice);
            this.ShowMessage(string.Format(CultureInfo.InvariantCulture, HttpContext.GetGlobalResourceObject("ProductLookupListMemberPrices", "IDS_Message_SaveLookUpListMemberPrice") as string, status), true);

            // Rebinding reloads the current page of products after the save.
            this.BindSearChProduct();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearChProduct();
        }

        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            // A new filter may give fewer pages, so paging restarts at the first page before
            // rebinding.
            this.pager.PageIndex = 0;
            this.BindSearChProduct();
        }
        #endregion

        private void BindSearChProduct()
        {
            ProductQuery query = this.productSearch.Item;
            // AuctionType is forced to None, overriding any value from the search form.
            query.AuctionType = AuctionType.None;
            // IsCount asks for the total record count, which sizes the pager below.
            query.Page.IsCount = true;
            query.Page.PageIndex = this.pager.PageIndex;
            // The pager takes its page size from the search form's page-size list, so both stay in
            // step.
            this.pager.PageSize = query.Page.PageSize;            

            ProductLookupListPriceSet productSet = Sales.GetLookupListMemberPriceSettings(this.GetRankId, query);            
           
            this.grdProducts.DataSource = productSet.PriceDataSet.Tables["Products"];
            this.grdProducts.DataBind();

            // The pager and page indicator get the same total; the page count is then computed by
            // the pager.
            this.pager.TotalRecords = this.currentPage.TotalRecords = productSet.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// 会员等级id
        /// </summary>
        protected int GetRankId
        {
            // Read on each access; a missing or non-numeric rankId gives 0.
            get { return Globals.SafeInt(Page.Request.QueryString["rankId"], 0); }
        }
    }
}
