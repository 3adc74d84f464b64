/*
 * Sets per-agent-rank prices on the items of each product's lookup lists. The rank id comes from
 * the rankId query string, and on first load a missing or zero id redirects to the rank management
 * page. A search control and a pager select one page of products; each product row holds a grid of
 * its lookup lists, and each of those holds a grid of list items, filled from the
 * ProductLookUpList and ProductLookUpListItem relations of the data set from SalesManager. Saving
 * walks all three grid levels, gathers every checked item with its typed price, sends the batch
 * for the rank and rebinds.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;
using System.Data;
using Lanvoza.SystemServices;
using System.Security.Permissions;
using Lanvoza.SystemServices;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 通过属性方式控制权限
    /// </summary>
    [ParseChildren(true), PrivilegeCheck(Resource.Product)]   
    public class ProductLookupListAgentPrices : AdminFramedTemplatedWebControl
    {
        GridView grdProducts;
        /// <summary>
        /// Supplies the ProductQuery used in BindSearChProduct and raises ReSearch when a new
        /// search is run.
        /// </summary>
        ProductSearch productSearch;
        Pager pager;        
        CurrentPage currentPage;
        IButton btnSave;
        Label lblAgentRank;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-ProductLookupListAgentPrices.ascx";
            }
            else
                this.ExternalSkinFileName = base.SkinName;
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {//控件初始化
            this.grdProducts = (GridView)this.FindControl("grdProducts");
            this.productSearch = (ProductSearch)this.FindControl("productSearch");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (Pager)this.FindControl("pager");           
            this.btnSave = ButtonManager.Create(this.FindControl("btnSave"));
            this.lblAgentRank = (Label)this.FindControl("lblAgentRank");

            // Events are wired on every request because subscriptions made in code do not last
            // across postbacks.
            this.grdProducts.RowCreated += new GridViewRowEventHandler(grdProducts_RowCreated);
            this.grdProducts.RowDataBound += new GridViewRowEventHandler(grdProducts_RowDataBound);
            this.btnSave.Click += new EventHandler(btnSave_Click);
            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(productSearch_ReSearch);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            if (!Page.IsPostBack)
            {
                if (this.GetRankId == 0)
                {
                    // Response.Redirect with only a URL also ends the current response, so nothing
                    // after it runs on this request.
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageAgentialRank"));
                }
                else
                {
                    lblAgentRank.Text = Lanvoza.Common.Member.GetAgentialRank(this.GetRankId).Name.ToString();
                    BindSearChProduct();
                }

            }

            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        /// <summary>
        /// RowCreated fires both when rows are bound and when they are rebuilt from view state, so
        /// the nested grid gets its RowDataBound handler in either case, before its rows are bound.
        /// </summary>
        private void grdProducts_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
               
                GridView grdProductOptions = (GridView)e.Row.FindControl("grdProductOptions");
                grdProductOptions.RowDataBound += new GridViewRowEventHandler(grdProductOptions_RowDataBound);
                
            }
        }

        /// <summary>
        /// The DataItem is a DataRowView because the source is a DataTable; CreateChildView follows
        /// the ProductLookUpList relation, which must be defined in that table's data set, and a
        /// product without lookup lists gets an empty inner grid.
        /// </summary>
        private void grdProducts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProductOptions = (GridView)e.Row.FindControl("grdProductOptions");
                DataRowView drv = (DataRowView)e.Row.DataItem;
                DataView dv = drv.CreateChildView("ProductLookUpList");
                grdProductOptions.DataSource = dv;
                grdProductOptions.DataBind();
            }

           
        }


        /// <summary>
        /// Works one level deeper than grdProducts_RowDataBound and fills each lookup-list row's
        /// item grid through the ProductLookUpListItem relation.
        /// </summary>
        private void grdProductOptions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView sourceGridView = (GridView)sender;
                GridView grdProductOptionsItem = (GridView)e.Row.FindControl("grdProductOptionsItem");
                DataRowView drv = (DataRowView)e.Row.DataItem;
                DataView dv = drv.CreateChildView("ProductLookUpListItem");
                grdProductOptionsItem.DataSource = dv;
                grdProductOptionsItem.DataBind();
            }
        }


        private void btnSave_Click(object sender, EventArgs e)
        {
            IList<Lanvoza.SalesManagement.Components.ProductLookupListAgentPriceInfo> prices = new List<Lanvoza.SalesManagement.Components.ProductLookupListAgentPriceInfo>();
            Lanvoza.SalesManagement.Components.ProductLookupListAgentPriceInfo info = new Lanvoza.SalesManagement.Components.ProductLookupListAgentPriceInfo();
            int count = 0;//选中信息计数
            
            
            foreach (GridViewRow productRow in grdProducts.Rows)
            {
                GridView grdProductOptions = (GridView)productRow.FindControl("grdProductOptions");
                // TryParse sets price to 0 when it fails, so an empty box saves price 0, "12.5"
                // saves 12.5, and non-empty text that will not parse, such as "abc", stops the
                // save with an error and sends nothing, including items already gathered.
                decimal price = 0;//售价初始化
                foreach (GridViewRow lookupListRow in grdProductOptions.Rows)
                {//遍历（获取IdOptions）//获取
                    int idOptions = Globals.SafeInt(grdProductOptions.DataKeys[lookupListRow.RowIndex].Value.ToString(), 0);//根据Options行号找到Id
                   GridView grdProductOptionsItem = (GridView)lookupListRow.FindControl("grdProductOptionsItem");
                    foreach (GridViewRow lookupListItemRow in grdProductOptionsItem.Rows)
                    {
                        CheckBox checkbox = (CheckBox)lookupListItemRow.FindControl("checkboxCol");
                        if (checkbox.Checked)
                        {
                            count++;
                            TextBox lookupListItemPrice = (TextBox)lookupListItemRow.FindControl("txtLookupListItemPrice");
                            // TryParse reads the text with the current culture, so the decimal
                            // separator follows the server's culture.
                            if (!decimal.TryParse(lookupListItemPrice.Text, out price) && lookupListItemPrice.Text.Trim().Length > 0)
                            {
                                this.ShowMsg("价格格式不正确", false);
                                return;
                            }
                            int productId = Globals.SafeInt(grdProducts.DataKeys[productRow.RowIndex].Value.ToString(), 0);//选中的productId
                            int lookupListItemId = Globals.SafeInt(grdProductOptionsItem.DataKeys[lookupListItemRow.RowIndex].Value.ToString(), 0);//获取选中的lookupListItemID
                            // Each checked item becomes one record holding the rank, product,
                            // lookup list, item and price.
                            info = new Lanvoza.SalesManagement.Components.ProductLookupListAgentPriceInfo(GetRankId, productId, idOptions, lookupListItemId, price);//将属性绑定到ProductLookupListAgentPrice上
                            prices.Add(info);//将对象加到列表
                        }
                    }
                }
            }
            // count holds the number of checked items, while result is the value SalesManager
            // returns from the save; that value fills the first placeholder of the success
            // message.
            if (count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductLookupListAgentPrices", "IDS_ErrorMessage_SaveProductLookupListAgentPrices_NoCheck"), false, true);
            }
            else
            {
             
                int result = SalesManager.SaveLookupListAgentPriceSettings(GetRankId, prices);//用IList返回 成功的行数
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("ProductLookupListAgentPrices", "IDS_Message_SaveLookUpListAgentPrice"), new object[] { result }), true);
                // The rebind shows the saved state, using the pager's current page and the current
                // search.
                BindSearChProduct();
            }
        }


        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearChProduct();
        }

        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search goes back to the first page, so an old page index is not used against
            // the new, possibly shorter, result.
            this.pager.PageIndex = 0;
            this.BindSearChProduct();
        }

        /// <summary>
        /// The pager takes its page size from the query before the totals are set, and
        /// CalculateTotalPages runs after TotalRecords is assigned, so this order keeps the pager
        /// and page display in step.
        /// </summary>
        private void BindSearChProduct()
        {
            ProductQuery produceQuery = productSearch.Item;
            // Every query sent from this page has AuctionType set to None and IsCount set to true,
            // so the service is asked for the total record count that the pager needs.
            produceQuery.AuctionType = AuctionType.None;
            produceQuery.Page.IsCount = true;
            produceQuery.Page.PageIndex = this.pager.PageIndex;
            this.pager.PageSize = produceQuery.Page.PageSize;
            ProductLookupListPriceSet lookupListAgentPriceSettings = SalesManager.GetLookupListAgentPriceSettings(GetRankId, produceQuery);
            // Only the Products table is bound; the nested grids reach the other tables through
            // its relations.
            this.grdProducts.DataSource = lookupListAgentPriceSettings.PriceDataSet.Tables["Products"];
            grdProducts.DataBind();
            this.pager.TotalRecords = this.currentPage.TotalRecords = lookupListAgentPriceSettings.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;

            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
        /// <summary>
        /// Reads the query string on each access; a missing rankId gives 0, and every save and
        /// every bind use this value.
        /// </summary>
        protected int GetRankId
        {
            get
            {
                return Globals.SafeInt(this.Page.Request.QueryString["rankId"], 0);
            }
        }
    }
}
