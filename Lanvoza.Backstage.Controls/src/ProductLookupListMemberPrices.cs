/*
 * Lets an administrator set prices for one member rank, taken from the rankId query string, on the
 * items of product lookup lists. An outer product grid binds a nested grid of lookup lists through
 * the ProductLookUpList relation, and each of those binds an item grid through
 * ProductLookUpListItem, so one DataSet page from Sales.GetLookupListMemberPriceSettings feeds all
 * three levels. Searching and paging rebind through BindSearChProduct. Saving walks the same
 * grids, gathers each checked item with its typed price, passes the list to
 * SalesManager.SaveLookupListMemberPriceSettings and rebinds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Lanvoza.SystemServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;


namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 会员等级商品报价设置
    /// </summary>
    [PrivilegeCheckAttribute(Resource.ProductLookUpPrices)]
    [ParseChildren(true)]
    public class ProductLookupListMemberPrices : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Outer grid bound to the Products table; its DataKeys give the product id of each row
        /// when saving.
        /// </summary>
        private GridView grdProducts;
        private ProductSearch productSearch;

        private Pager pager;
        private CurrentPage currentPage;
        private IButton btnSave;
        private Label lblMemberRank;

        #region 重载方法
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-ProductLookupListMemberPrices.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdProducts = (GridView)this.FindControl("grdProducts");
            this.productSearch = (ProductSearch)this.FindControl("productSearch");

            this.pager = (Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.btnSave = ButtonManager.Create(this.FindControl("btnSave"));
            this.lblMemberRank = (Label)this.FindControl("lblMemberRank");

            // Event subscriptions are not kept between requests, so every handler is attached
            // again on each request, postbacks included, before control events are raised.
            grdProducts.RowCreated += new GridViewRowEventHandler(grdProducts_RowCreated);
            grdProducts.RowDataBound += new GridViewRowEventHandler(grdProducts_RowDataBound);
            btnSave.Click += new EventHandler(btnSave_Click);
            productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(productSearch_ReSearch);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            // Data is loaded only on the first request; on postbacks the grids rebuild their rows
            // from view state, which is what lets btnSave_Click read the checkboxes.
            if (!Page.IsPostBack)
            {
                // A rankId that is missing or not a number comes back as 0, and the request is
                // sent to the rank management page instead of binding.
                if (this.GetRankId == 0)
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageMemberRank"));
                }
                else
                {
                    this.lblMemberRank.Text = Lanvoza.Common.Member.GetMemberRank(this.GetRankId).Name.ToString();
                    BindSearChProduct();
                }
            }
            Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
        #endregion

        #region 绑定事件及方法
        /// <summary>
        /// RowCreated fires both when rows are bound and when they are recreated from view state,
        /// so the nested grid gets its RowDataBound handler in both cases.
        /// </summary>
        protected void grdProducts_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProductOptions = (GridView)e.Row.FindControl("grdProductOptions");
                grdProductOptions.RowDataBound += new GridViewRowEventHandler(grdProductOptions_RowDataBound);
            }
        }

        void grdProducts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProductOptions = (GridView)e.Row.FindControl("grdProductOptions");
                DataRowView rowView = (DataRowView)e.Row.DataItem;
                // Child rows come from the DataSet relation named ProductLookUpList, which must
                // exist in the returned PriceDataSet; binding here fires
                // grdProductOptions_RowDataBound for each lookup list row.
                DataView detailView = rowView.CreateChildView("ProductLookUpList");
                grdProductOptions.DataSource = detailView;
                grdProductOptions.DataBind();
            }
        }

        protected void grdProductOptions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProductOptions = (GridView)sender;
                GridView grdProductOptionsItem = (GridView)e.Row.FindControl("grdProductOptionsItem");

                DataRowView rowView = (DataRowView)e.Row.DataItem;
                // Same pattern one level down: the ProductLookUpListItem relation gives the items
                // of this lookup list for the innermost grid.
                DataView detailView = rowView.CreateChildView("ProductLookUpListItem");
                grdProductOptionsItem.DataSource = detailView;
                grdProductOptionsItem.DataBind();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            IList<ProductLookupListMemberPriceInfo> List = new List<ProductLookupListMemberPriceInfo>();
            ProductLookupListMemberPriceInfo priceInfo = new ProductLookupListMemberPriceInfo();

            int existItemCount = 0;

            foreach (GridViewRow row in grdProducts.Rows)
            {
                GridView grdProductOptions = (GridView)row.FindControl("grdProductOptions");
                decimal price = 0;
                foreach (GridViewRow optionRow in grdProductOptions.Rows)
                {
                    int lookupId = Globals.SafeInt(grdProductOptions.DataKeys[optionRow.RowIndex].Value.ToString(), 0);
                    GridView grdProductOptionsItem = (GridView)optionRow.FindControl("grdProductOptionsItem");
                    foreach (GridViewRow optionItemRow in grdProductOptionsItem.Rows)
                    {
                        CheckBox ckLookUpListItem = (CheckBox)optionItemRow.FindControl("checkboxCol");

                        if (ckLookUpListItem.Checked)
                        {
                            existItemCount++;
                            TextBox TxtLookupListItemPrice = (TextBox)optionItemRow.FindControl("txtLookupListItemPrice");

                            // On a failed parse TryParse leaves price at 0, and that only stops
                            // the save when the box holds text. For example "12.5" saves 12.5, an
                            // empty box saves 0, and "abc" shows the format message.
                            if (!decimal.TryParse(TxtLookupListItemPrice.Text, out price) && TxtLookupListItemPrice.Text.Trim().Length > 0)
                            {
                                ShowMsg("价格格式不正确", false);
                                // Returning here discards the whole list, including items already
                                // gathered from earlier rows.
                                return;
                            }
                            int productId = Globals.SafeInt(grdProducts.DataKeys[row.RowIndex].Value.ToString(), 0);
                            int LookupListItemId = Globals.SafeInt(grdProductOptionsItem.DataKeys[optionItemRow.RowIndex].Value.ToString(), 0);

                            priceInfo = new ProductLookupListMemberPriceInfo(GetRankId, productId, lookupId, LookupListItemId, price);
                            List.Add(priceInfo);
                        }
                    }
                }
            }

            if (existItemCount == 0)
            {
                ShowMsg(HttpContext.GetGlobalResourceObject("ProductLookupListMemberPrices", "IDS_ErrorMessage_SaveProductLookupListMemberPrices_NoCheck") as string, false, true);
                return;
            }
            else
            {
                // The returned count is formatted into the resource message, and the grids are
                // rebound from data read again after the save.
                int count = SalesManager.SaveLookupListMemberPriceSettings(GetRankId, List);
                ShowMsg(string.Format(System.Globalization.CultureInfo.InvariantCulture, HttpContext.GetGlobalResourceObject("ProductLookupListMemberPrices", "IDS_Message_SaveLookUpListMemberPrice") as string, count), true);
                this.BindSearChProduct();
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindSearChProduct();
        }

        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search starts again from the first page, since the old page index may not
            // exist in the new results.
            this.pager.PageIndex = 0;
            BindSearChProduct();
        }

        private void BindSearChProduct()
        {
            ProductQuery query = this.productSearch.Item;

            // These values are forced onto whatever query the search control returns, while the
            // page size flows from the query into the pager.
            query.AuctionType = Lanvoza.Common.AuctionType.None;
            query.Page.IsCount = true;
            query.Page.PageIndex = pager.PageIndex;
            pager.PageSize = query.Page.PageSize;
            ProductLookupListPriceSet productList = Lanvoza.Common.Sales.GetLookupListMemberPriceSettings(GetRankId, query);

            grdProducts.DataSource = productList.PriceDataSet.Tables["Products"];
            grdProducts.DataBind();

            pager.TotalRecords = currentPage.TotalRecords = productList.TotalRecords;
            // The page count is taken from the pager only after this bind has set its PageSize and
            // TotalRecords.
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
            Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
        #endregion

        #region 介绍属性
        protected int GetRankId
        {
            get
            {
                // Read from the query string on every access; SafeInt is given 0 as its second
                // argument, and 0 is the value AttachChildControls treats as no rank.
                return Globals.SafeInt(Page.Request.QueryString["rankId"], 0);
            }
        }
        #endregion
    }
}
