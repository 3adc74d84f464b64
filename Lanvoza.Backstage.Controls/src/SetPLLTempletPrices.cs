/*
 * Shows a paged, searchable product grid for the price template named by the templetId query
 * string, and saves a price for each checked lookup item. Each product row nests a grid of its
 * lookup lists, and each list nests a grid of its items. BindSearChProduct fetches products, lists
 * and items as one data set but binds only the outer grid; the RowDataBound handlers bind each
 * nested grid from the child views of its parent row. btnSave_Click walks all three levels,
 * collects one price record per checked item, saves them in a single call and then rebinds. On the
 * first request, a templetId of 0 redirects to the template list.
 */
using System;
using System.Collections.Generic;
using System.Data;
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

    public class SetPLLTempletPrices : AdminFramedTemplatedWebControl
    {
        #region Web 窗体控件声明
        private GridView grdProducts;
        private ASPNET.WebControls.Pager pager;
        private Lanvoza.Web.Controls.CurrentPage currentPage;

        private System.Web.UI.WebControls.Label lblPriceTemplet;
        private ProductSearch productSearch;

        private IButton btnSave;
        #endregion

        protected override void OnInit(System.EventArgs e)
        {
            if (this.SkinName == null)
                this.ExternalSkinFileName = "Admin/Sales/Skin-SetPLLTempletPrices.ascx";
            else
                this.ExternalSkinFileName = this.SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.pager = (Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");

            this.grdProducts = (GridView)this.FindControl("grdProducts");
            this.lblPriceTemplet = (System.Web.UI.WebControls.Label)this.FindControl("lblPriceTemplet");
            this.productSearch = (ProductSearch)this.FindControl("productSearch");
            this.btnSave = ButtonManager.Create(FindControl("btnSave"));

            this.grdProducts.RowCreated += new GridViewRowEventHandler(grdProducts_RowCreated);
            this.grdProducts.RowDataBound += new GridViewRowEventHandler(grdProducts_RowDataBound);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(productSearch_ReSearch);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            // The label shows the template name only when the template is found; otherwise it
            // keeps its skin text.
            if (Sales.GetPriceTemplet(GetTempletId) != null)
                this.lblPriceTemplet.Text = Sales.GetPriceTemplet(GetTempletId).Name.ToString();
            if (!Page.IsPostBack)
            {
                // A templetId of 0 is treated as no template and sends the user back to the
                // template list.
                if (GetTempletId != 0)
                    BindSearChProduct();
                else
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_priceTemplet"));
            }
            // Client check-box scripts are registered on every request, including postbacks that
            // do not rebind.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// RowCreated fires before RowDataBound for the same row, so the nested grid's handler is
        /// attached before grdProducts_RowDataBound calls its DataBind.
        /// </summary>
        void grdProducts_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProductOptions = (GridView)e.Row.FindControl("grdProductOptions");
                grdProductOptions.RowDataBound += new GridViewRowEventHandler(grdProductOptions_RowDataBound);
            }
        }

        /// <summary>
        /// CreateChildView follows the DataRelation named ProductLookUpList, so the data set must
        /// define that relation on the Products table. The nested grid gets only this product's
        /// lists.
        /// </summary>
        void grdProducts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView grdProductOptions = (GridView)e.Row.FindControl("grdProductOptions");
                DataRowView rowView = (DataRowView)e.Row.DataItem;
                DataView dataView = rowView.CreateChildView("ProductLookUpList");
                grdProductOptions.DataSource = dataView;
                grdProductOptions.DataBind();
            }
        }

        /// <summary>
        /// Same pattern one level deeper: the ProductLookUpListItem relation gives the items of
        /// this lookup list.
        /// </summary>
        private void grdProductOptions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView senderGridView = (GridView)sender;
                GridView grdProductOptionsItem = (GridView)e.Row.FindControl("grdProductOptionsItem");
                DataRowView rowView = (DataRowView)e.Row.DataItem;
                DataView dataView = rowView.CreateChildView("ProductLookUpListItem");
                grdProductOptionsItem.DataSource = dataView;
                grdProductOptionsItem.DataBind();
            }

        }

        /// <summary>
        /// Each checked item across all products and lists on the current page becomes one price
        /// record, keyed by template, product, list and item ids taken from the DataKeys of the
        /// three grids.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            IList<ProductLookupListTempletPriceInfo> priceInfos = new List<ProductLookupListTempletPriceInfo>();
            ProductLookupListTempletPriceInfo priceInfo = new ProductLookupListTempletPriceInfo();
            int checkCount = 0;
            foreach (GridViewRow gridViewRow in this.grdProducts.Rows)
            {
                GridView grdProductOptions = (GridView)gridViewRow.FindControl("grdProductOptions");
                // The value is declared per product row, but TryParse overwrites it for each
                // checked item, so no price carries over between items.
                decimal price = 0;
                foreach (GridViewRow itemGridViewRow in grdProductOptions.Rows)
                {
                    int lookupListId = Globals.SafeInt(grdProductOptions.DataKeys[itemGridViewRow.RowIndex].Value.ToString(), 0);
                    GridView grdProductOptionsItem = (GridView)itemGridViewRow.FindControl("grdProductOptionsItem");
                    foreach (GridViewRow insideGridViewRow in grdProductOptionsItem.Rows)
                    {

                        System.Web.UI.WebControls.CheckBox checkcolChk = (System.Web.UI.WebControls.CheckBox)insideGridViewRow.FindControl("checkboxCol");
                        if (checkcolChk.Checked)
                        {
                            checkCount++;
                            System.Web.UI.WebControls.TextBox txtTempletPrice = (System.Web.UI.WebControls.TextBox)insideGridViewRow.FindControl("txtTempletPrice");
                            // Unparseable text stops the whole save, but blank text does not,
                            // because TryParse leaves price at 0. An empty box saves 0, "abc"
                            // shows the format error, and "12.5" saves 12.5.
                            if (!decimal.TryParse(txtTempletPrice.Text, out price) && txtTempletPrice.Text.Trim().Length > 0)
                            {
                                ShowMsg("价格格式不正确", false);
                                return;
                            }
                            int productId = Globals.SafeInt(this.grdProducts.DataKeys[gridViewRow.RowIndex].Value.ToString(), 0);
                            int lookupItemId = Globals.SafeInt(grdProductOptionsItem.DataKeys[insideGridViewRow.RowIndex].Value.ToString(), 0);
                            priceInfo = new ProductLookupListTempletPriceInfo(GetTempletId, productId, lookupListId, lookupItemId, price);
                            priceInfos.Add(priceInfo);
                        }
                    }
                }
            }
            // If nothing is checked, no save is made and a resource message is shown instead.
            if (checkCount == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("SetPLLTempletPrices", "IDS_ErrorMessage_SavePLLTempletPrices_NoCheck"), false, true);
                return;
            }
            else
            {
                // The success message is formatted with the count returned by the save, and the
                // grid is rebound to show the stored prices.
                int count = SalesManager.SaveLookupListTempletPriceSettings(GetTempletId, priceInfos);
                ShowMsg(string.Format(System.Globalization.CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SetPLLTempletPrices", "IDS_Message_SavePLLTempletPrices"), new object[] { count }), true);
                BindSearChProduct();
            }
        }

        public void pager_IndexChanged(object sender, EventArgs e)
        {
            BindSearChProduct();
        }

        public void productSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search starts again from the first page, so an old page index cannot point
            // past the new result set.
            this.pager.PageIndex = 0;
            BindSearChProduct();
        }
        private void BindSearChProduct()
        {
            // The query comes from the search control and asks for a total count. The search's
            // page size is copied to the pager so that pager and query agree.
            ProductQuery query = productSearch.Item;
            query.Page.IsCount = true;
            query.Page.PageIndex = pager.PageIndex;
            pager.PageSize = query.Page.PageSize;
            ProductLookupListPriceSet DataPriceSet = Sales.GetLookupListTempletPriceSettings(GetTempletId, query);
            grdProducts.DataSource = DataPriceSet.PriceDataSet.Tables["Products"];
            grdProducts.DataBind();
            // The same total feeds both the pager and the page indicator, and is set before
            // TotalPages is computed from the pager.
            this.pager.TotalRecords = currentPage.TotalRecords = DataPriceSet.TotalRecords;

            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);

        }


        /// <summary>
        /// Read from the query string on each access; 0 stands for a missing template.
        /// </summary>
        protected int GetTempletId
        {
            get
            {
                return Globals.SafeInt(Page.Request.QueryString["templetId"], 0);
            }
        }
    }
}
