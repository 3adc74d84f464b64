/*
 * Admin page that shows product prices for one member rank, taken from the rankId query value,
 * with search and paging but no save action. The first request either redirects to the rank list
 * when rankId is 0 or shows the rank name and binds. Searches and page changes rebind through
 * BindData, which reads Sales.GetProductMemberPriceSettings for the current query and page. No
 * client checkbox events are registered here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls;

[PrivilegeCheck(Resource.Sales_MemberRank)][ParseChildren(true)]
public class SetProductMemberPriceForAgent : AdminFramedTemplatedWebControl
{
    private GridView grdProduct;
    private ProductSearch productSearch;
    private CurrentPage currentPage;
    private Pager pager;
    private Label lblMemberRank;

    protected override void OnInit(EventArgs e)
    {
        if (this.SkinName == null)
        {
            this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-SetProductMemberPriceForAgent.ascx";
        }
        else
        {
            this.ExternalSkinFileName = this.SkinName;
        }
        base.OnInit(e);
    }

    protected override void AttachChildControls()
    {
        this.grdProduct = (GridView)this.FindControl("grdProduct");
        this.productSearch = (ProductSearch)this.FindControl("productSearch");
        this.currentPage = (CurrentPage)this.FindControl("currentPage");
        this.pager = (Pager)this.FindControl("pager");
        this.lblMemberRank = (Label)this.FindControl("lblMemberRank");
        this.productSearch.ReSearch += productSearch_ReSearch;
        this.pager.IndexChanged += pager_IndexChanged;
        if (!this.Page.IsPostBack)
        {
            // A missing or non-numeric rankId gives 0, and the rank-list URL is then formatted
            // with the extra argument 0.
            if (this.GetRankId == 0)
            {
                HttpContext.Current.Response.Redirect(
                    Globals.GetSiteUrls().UrlData.FormatUrl("admin_KidMemberRanks", 0));
            }
            else
            {
                this.lblMemberRank.Text = Member.GetMemberRank(this.GetRankId).Name.ToString();
                this.BindData();
            }
        }
    }

    private void pager_IndexChanged(object sender, EventArgs e)
    {
        this.BindData();
    }

    private void productSearch_ReSearch(object sender, EventArgs e)
    {
        this.BindData();
    }

    /// <summary>
    /// The search query is changed in place with auction type None and the pager's page index, and
    /// the pager takes its page size from the query.
    /// </summary>
    private void BindData()
    {
        ProductQuery query = this.productSearch.Item;
        query.AuctionType = AuctionType.None;
        this.pager.PageSize = query.Page.PageSize;
        query.Page.PageIndex = this.pager.PageIndex;
        RecordTable recordTable = Sales.GetProductMemberPriceSettings(this.GetRankId, query);
        this.grdProduct.DataSource = recordTable.Items;
        this.grdProduct.DataBind();
        // The same total fills the pager and the page label, and TotalPages is read only after the
        // pager's TotalRecords and PageSize are set.
        this.pager.TotalRecords = this.currentPage.TotalRecords = recordTable.TotalRecords;
        this.currentPage.TotalPages = this.pager.CalculateTotalPages();
        this.currentPage.PageIndex = this.pager.PageIndex;
    }

    /// <summary>
    /// This is read from the query string on each access and is 0 when rankId is absent or not an
    /// int.
    /// </summary>
    protected int GetRankId => Globals.SafeInt(this.Page.Request.QueryString["rankId"], 0);
}
