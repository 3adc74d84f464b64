/*
 * Lists a brand's products, chosen by the brandId query value, below the brand's logo, name and
 * description. A cutdown search control can narrow the list, and its Item query is reused with the
 * brand id and page size forced onto it. The first GET resets the pager and binds page 0. Later
 * postbacks rebind through the pager's IndexChanged event or the search control's ReSearch event,
 * while ReSet only forwards to the search control. After each fetch, the pager, the CurrentPage
 * display and the result text are all updated from the same RecordSet.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class Brand : TemplatedWebControl
    {
        private Common_CutdownSearch cutdownSearch;
        private Common_Search_CountPageResult litSearchResultPage;
        private Common_Brand_Image imgBrand;
        private Common_Brand_Description litBrandDesc;
        private Common_Brand_Name litBrandName;
        private Common_GoodsList_Brand rptBrandProducts;
        private Lanvoza.Web.Controls.CurrentPage currentPage;
        private ASPNET.WebControls.Pager pager;

        /// <summary>
        /// Read from the query on every access. A missing or non-numeric value gives 0, which is
        /// then used both for the header lookup and for every product query.
        /// </summary>
        public int BrandId
        {
            get
            {
                if (Page.Request.QueryString["brandId"] == null)
                    return 0;
                else
                    return Globals.SafeInt(Page.Request.QueryString["brandId"].ToString(), 0);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                this.ExternalSkinFileName = "Skin-Brand.ascx";
            else
                this.ExternalSkinFileName = SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.cutdownSearch = (Common_CutdownSearch)this.FindControl("search_Common_CutdownSearch");
            this.litSearchResultPage = (Common_Search_CountPageResult)this.FindControl("lit_Common_Search_CountPageResult");
            this.imgBrand = (Common_Brand_Image)this.FindControl("img_Common_Brand_Image");
            this.litBrandDesc = (Common_Brand_Description)this.FindControl("lit_Common_Brand_Description");
            this.litBrandName = (Common_Brand_Name)this.FindControl("lit_Common_Brand_Name");
            this.rptBrandProducts = (Common_GoodsList_Brand)this.FindControl("list_Common_GoodsList_Brand");
            this.currentPage = (Lanvoza.Web.Controls.CurrentPage)this.FindControl("currentPage");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            // Handlers are wired on every request, postbacks included, so page changes and
            // searches raised on a postback reach this control.
            if (this.pager != null)
                this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            if (cutdownSearch != null)
            {
                cutdownSearch.ReSearch += new Common_CutdownSearch.ReSearchEventHandler(cutdownSearch_ReSearch);
                cutdownSearch.ReSet += new Common_CutdownSearch.ResetEventHandler(cutdownSearch_ReSet);
            }

            if (!Page.IsPostBack)
            {

                // The header fields are set only when the brand exists; the product list is bound
                // either way.
                Lanvoza.Common.BrandCategoryInfo brand = ProductCatalog.GetBrandCategory(BrandId);
                if (brand != null)
                {

                    if (this.imgBrand != null)
                        this.imgBrand.ImageURL = brand.Logo;
                    if (this.litBrandDesc != null)
                        this.litBrandDesc.Text = brand.Description;
                    if (this.litBrandName != null)
                        this.litBrandName.Text = brand.BrandName;
                }

                this.pager.PageIndex = 0;
                BindBrandZoneProduct();
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindBrandZoneProduct();
        }

        /// <summary>
        /// Works like BindBrandZoneProduct, except that it resets the pager to page 0, so a new
        /// search always shows its first page. It also leaves the result-count text unchanged.
        /// </summary>
        private void cutdownSearch_ReSearch(object sender, System.EventArgs e)
        {
            ProductBrowseQuery query = null;
            if (this.cutdownSearch != null && this.rptBrandProducts != null)
                query = cutdownSearch.Item;
            else
                query = new ProductBrowseQuery();

            // The brand filter and the page size are written after the query is taken from the
            // search control, so they override whatever that query held.
            query.BrandId = BrandId;
            query.Page.PageSize = this.rptBrandProducts.PageSize;
            if (this.pager != null)
            {
                query.Page.PageIndex = pager.PageIndex = 0;
                pager.PageSize = query.Page.PageSize;
            }
            RecordSet<int, ProductBrowseItem> recordset = BrowseWizard.GetBrowseList(query);
            this.rptBrandProducts.DataSource = recordset.Items;
            this.rptBrandProducts.DataBind();

            if (this.pager != null)
                this.pager.TotalRecords = recordset.TotalRecords;

            if (this.currentPage != null)
            {
                this.currentPage.TotalRecords = recordset.TotalRecords;
                // The pager receives TotalRecords first, so that CalculateTotalPages works from
                // the new result count.
                this.currentPage.TotalPages = pager.CalculateTotalPages();
                this.currentPage.PageIndex = pager.PageIndex;
            }
        }

        private void cutdownSearch_ReSet(object sender, System.EventArgs e)
        {
            this.cutdownSearch.reSetSearch();
        }

        /// <summary>
        /// Shared by the first load and by page changes. It keeps the pager's current index, so
        /// after IndexChanged the requested page is fetched.
        /// </summary>
        private void BindBrandZoneProduct()
        {
            ProductBrowseQuery query = null;
            if (this.cutdownSearch != null && this.rptBrandProducts != null)
                query = cutdownSearch.Item;
            else
                query = new ProductBrowseQuery();

            query.BrandId = BrandId;
            query.Page.PageSize = this.rptBrandProducts.PageSize;
            if (this.pager != null)
            {
                // The pager's index is copied into the query, and the pager takes the list's page
                // size, so both use the same paging.
                query.Page.PageIndex = pager.PageIndex;
                pager.PageSize = query.Page.PageSize;
            }

            RecordSet<int, ProductBrowseItem> recordset = BrowseWizard.GetBrowseList(query);

            this.rptBrandProducts.DataSource = recordset.Items;
            this.rptBrandProducts.DataBind();

            if (this.pager != null)
                this.pager.TotalRecords = recordset.TotalRecords;

            if (this.currentPage != null)
            {
                this.currentPage.TotalRecords = recordset.TotalRecords;
                this.currentPage.TotalPages = pager.CalculateTotalPages();
                this.currentPage.PageIndex = pager.PageIndex;
            }

            // The arguments fill the resource text in order: {0} total records, {1} page size, {2}
            // total pages, {3} current page index.
            if (this.litSearchResultPage != null)
                this.litSearchResultPage.Text = string.Format((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Label_SearchResultPage"), recordset.TotalRecords, this.rptBrandProducts.PageSize, currentPage.TotalPages, currentPage.PageIndex);
        }
    }
}
