/*
 * Admin control that lists the products of one agent price template with their template price
 * settings, paged and sortable. The template comes from the templetId query value. On first load a
 * value of 0 redirects to the template list; otherwise the template name is shown and the grid is
 * bound. Afterwards the grid's rebind event, the search control's ReSearch event and the pager's
 * IndexChanged event all rebuild the list through GetProductTempletPrice. That method combines the
 * search criteria, the pager position and the grid's sort state into one query.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.PriceTemplet_Agent_Setting)]
    public class SetProductTempletPriceForAgent : AdminFramedTemplatedWebControl
    {
        private Lanvoza.Web.Controls.CustomGridView grdSetProductTempletPrice;
        private Pager pager;
        private CurrentPage currentPage;
        private Label lblPriceTemplet;
        private ProductSearch productSearch;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-SetProductTempletPriceForAgent.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);

        }

        protected override void AttachChildControls()
        {
            this.grdSetProductTempletPrice = (Lanvoza.Web.Controls.CustomGridView)this.FindControl("grdSetProductTempletPrice");
            pager = (Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.lblPriceTemplet = (Label)this.FindControl("lblPriceTemplet");
            this.productSearch = (ProductSearch)this.FindControl("productSearch");

            // All three events call the same binding method, so a search, a page change or a sort
            // each rebuild the list from the current state of all three controls.
            grdSetProductTempletPrice.ReBindData += new Lanvoza.Web.Controls.CustomGridView.ReBindDataEventHandler(this.grdSetProductTempletPrice_ReBindData);
            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(this.productSearch_ReSearch);
            pager.IndexChanged += new System.EventHandler(pager_IndexChanged);
            if (!Page.IsPostBack)
            {
                // Zero is the fallback given to SafeInt, so it stands for no usable template ID
                // here.
                if (GetTempletId != 0)
                {
                    lblPriceTemplet.Text = Sales.GetPriceTemplet(GetTempletId).Name.ToString();
                    GetProductTempletPrice();
                }
                else
                {
                    // Response.Redirect with only a URL ends the current response, so no binding
                    // happens for this request.
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_priceTempletForAgent"));
                }
            }
        }

        private void grdSetProductTempletPrice_ReBindData(object sender)
        {
            this.GetProductTempletPrice();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            GetProductTempletPrice();
        }

        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            GetProductTempletPrice();
        }

        /// <summary>
        /// Page size flows from the search query into the pager, while the page index flows the
        /// other way, from the pager into the query. Sort column and direction come from the grid.
        /// </summary>
        public void GetProductTempletPrice()
        {
            RecordTable rt = new RecordTable();
            ProductQuery query = this.productSearch.Item;
            this.pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = this.pager.PageIndex;
            query.Page.SortBy = this.grdSetProductTempletPrice.SortOrderBy;
            query.Page.SortOrder = this.grdSetProductTempletPrice.SortOrder;
            // The template ID is read again from the query string, and the returned RecordTable
            // supplies both the rows for the grid and the total count.
            rt = Sales.GetProductTempletPriceSettings(GetTempletId, query);
            grdSetProductTempletPrice.DataSource = rt.Items;
            this.grdSetProductTempletPrice.DataBind();
            // One total feeds both paging displays. CalculateTotalPages is called after the page
            // size and total have been set on the pager.
            pager.TotalRecords = this.currentPage.TotalRecords = rt.TotalRecords;
            this.currentPage.TotalPages = pager.CalculateTotalPages();
            this.currentPage.PageIndex = pager.PageIndex;
        }

        /// <summary>
        /// The value is read from the query string on every access and is not cached.
        /// </summary>
        protected int GetTempletId
        {
            get { return Globals.SafeInt(Page.Request.QueryString["templetId"], 0); }
        }
    }
}
