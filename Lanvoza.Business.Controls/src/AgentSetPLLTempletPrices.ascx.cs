/*
 * Lets an agent set per-item prices for a price template, with the template id taken from the
 * templetId query string. A product search feeds a paged query, and BindSearChProduct loads a
 * DataSet and binds three nested grids: products, their lookup lists, and each list's items. The
 * grids are linked through DataRelation child views. Row events wire and bind the inner grids as
 * the outer rows are created and bound. Saving walks all three grid levels, collects every checked
 * item row with its typed price, sends them in one call and rebinds the page.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.Common;using Lanvoza.SystemServices;
using System.Collections.Generic;
using System.Globalization;

namespace Lanvoza.Business.Controls
{
    public class AgentSetPLLTempletPrices : AgentTemplatedWebControl
    {
        #region 控件声明

        /// <summary>
        /// Outer grid with one row per product; its DataKeys supply the product id read when
        /// saving.
        /// </summary>
        private GridView grdProducts;
        private ASPNET.WebControls.Pager pager;
        private CurrentPage currentPage;
        private Label lblPriceTemplet;
        private AgentProductSearch productSearch;
        private IButton btnSave;

        protected override void OnInit(EventArgs e)
        {
            // A skin name set on the control takes precedence over the default agent skin path.
            if (base.SkinName == null)
            {
                ExternalSkinFileName = "Agent/Skin-AgentSetPLLTempletPrices.ascx";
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
            // Each id must exist in the skin with the cast type, since the handlers below are
            // attached straight onto these references.
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.grdProducts = (GridView)this.FindControl("grdProducts");
            this.lblPriceTemplet = (Label)this.FindControl("lblPriceTemplet");
            this.productSearch = (AgentProductSearch)this.FindControl("productSearch");
            this.btnSave = ButtonManager.Create(this.FindControl("btnSave"));

            // Handlers are attached on every request, postbacks included, so the grid, button,
            // search and pager events reach this control.
            this.grdProducts.RowCreated += new GridViewRowEventHandler(grdProducts_RowCreated);
            this.grdProducts.RowDataBound += new GridViewRowEventHandler(grdProducts_RowDataBound);
            this.btnSave.Click += new EventHandler(btnSave_Click);
            this.productSearch.ReSearch += new AgentProductSearch.ReSearchEventHandler(productSearch_ReSearch);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            this.lblPriceTemplet.Text = Sales.GetPriceTemplet(GetTempletId).Name.ToString();
            // Only on first load: a zero template id sends the user back to the template list,
            // otherwise the first page is bound; postbacks rebind only through the event handlers.
            if (!Page.IsPostBack)
            {
                if (GetTempletId != 0)
                {
                    BindSearChProduct();
                }
                else
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentManagePriceTemplets"));
                }
            }
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);//为checkbox添加点击事件
        }

        private void grdProducts_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // RowCreated runs before RowDataBound and also when rows are rebuilt from view state
            // on postback, so each inner options grid has its RowDataBound handler before
            // grdProducts_RowDataBound binds it.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grd = (GridView)e.Row.FindControl("grdProductOptions");
                grd.RowDataBound += new GridViewRowEventHandler(grdProductOptions_RowDataBound);
            }
        }

        private void grdProducts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProOptions = (GridView)e.Row.FindControl("grdProductOptions");
                // The DataItem is a row of the Products table; CreateChildView needs a
                // DataRelation named ProductLookUpList in the same DataSet and yields only this
                // product's lookup lists.
                DataRowView rowView = (DataRowView)e.Row.DataItem;
                DataView dataView = rowView.CreateChildView("ProductLookUpList");
                grdProOptions.DataSource = dataView;
                grdProOptions.DataBind();
            }
        }

        private void grdProductOptions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProduct = (GridView)sender;
                GridView grdProOptionsItem = (GridView)e.Row.FindControl("grdProductOptionsItem");
                // Same pattern one level down: each lookup-list row binds its items grid to the
                // rows reached through the ProductLookUpListItem relation.
                DataRowView rowView = (DataRowView)e.Row.DataItem;
                DataView dataView = rowView.CreateChildView("ProductLookUpListItem");
                grdProOptionsItem.DataSource = dataView;
                grdProOptionsItem.DataBind();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only rows on the grid's current page are visited, so checks on other pages are not
            // part of this save.
            IList<ProductLookupListTempletPriceInfo> templetPrices = new List<ProductLookupListTempletPriceInfo>();
            ProductLookupListTempletPriceInfo priceInfo = new ProductLookupListTempletPriceInfo();
            int checkedCount = 0;
            foreach (GridViewRow row in grdProducts.Rows)
            {
                GridView grdProOption = (GridView)row.FindControl("grdProductOptions");
                decimal templetPrice = 0;
                foreach (GridViewRow optionRow in grdProOption.Rows)
                {
                    // The options grid's DataKeys give the lookup list id of this option row,
                    // shared by every item row beneath it.
                    int lookUpListId = Globals.SafeInt(grdProOption.DataKeys[optionRow.RowIndex].Value.ToString(), 0);
                    GridView itemsGrid = (GridView)optionRow.FindControl("grdProductOptionsItem");
                    foreach (GridViewRow itemRow in itemsGrid.Rows)
                    {
                        CheckBox cb = (CheckBox)itemRow.FindControl("checkboxCol");
                        // Each checked item row becomes one entry; for example a product with one
                        // lookup list of three items, two of them checked, adds two entries that
                        // differ in skuItemId and price.
                        if (cb.Checked)
                        {
                            checkedCount = checkedCount + 1;
                            TextBox textbox = (TextBox)itemRow.FindControl("txtTempletPrice");
                            // The price is read per checked item, with 0 passed as the fallback
                            // value to SafeDecimal.
                            templetPrice = Globals.SafeDecimal(textbox.Text, 0);
                            int productId = Globals.SafeInt(grdProducts.DataKeys[row.RowIndex].Value.ToString(), 0);
                            int skuItemId = Globals.SafeInt(itemsGrid.DataKeys[itemRow.RowIndex].Value.ToString(), 0);
                            priceInfo = new ProductLookupListTempletPriceInfo(GetTempletId, productId, lookUpListId, skuItemId, templetPrice);
                            templetPrices.Add(priceInfo);
                        }
                    }
                }

            }
            // With nothing checked, only the error message is shown and no save call is made.
            if (checkedCount == 0)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("SetPLLTempletPrices", "IDS_ErrorMessage_SavePLLTempletPrices_NoCheck"), false);
                return;
            }
            // The message shows the count returned by the save call, not checkedCount; the rebind
            // afterwards shows the stored prices.
            int savedCount = AgentControlPanel.SaveLookupListTempletPriceSettings(GetTempletId, templetPrices);
            this.ShowMessage(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SetPLLTempletPrices", "IDS_Message_SavePLLTempletPrices"), new object[] { savedCount }), true);
            BindSearChProduct();
        }

        public void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearChProduct();
        }

        public void productSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search starts at the first page, because the old page index may lie beyond the
            // new result's pages.
            this.pager.PageIndex = 0;
            this.BindSearChProduct();
        }

        private void BindSearChProduct()
        {
            // The page index flows from pager to query while the page size flows from query to
            // pager; IsCount is set so TotalRecords is available for the pager.
            ProductQuery query = this.productSearch.Item;
            query.Page.IsCount = true;
            query.Page.PageIndex = this.pager.PageIndex;
            this.pager.PageSize = query.Page.PageSize;
            ProductLookupListPriceSet products = Sales.GetLookupListTempletPriceSettings(GetTempletId, query);
            this.grdProducts.DataSource = products.PriceDataSet.Tables["Products"];
            this.grdProducts.DataBind();
            // Pager and CurrentPage share one total, and CalculateTotalPages is called only after
            // TotalRecords and PageSize have been set on the pager.
            this.pager.TotalRecords = (this.currentPage.TotalRecords = products.TotalRecords);
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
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
