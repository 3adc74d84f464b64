/*
 * Admin page for setting per-product prices for one agential rank, whose id comes from the rankId
 * query value. Rows come from SalesManager.GetProductAgentPriceSettings, filtered by the
 * ProductSearch control, paged by the Pager and sorted by the grid; a search, a page change or the
 * first load each lead to BindData. Saving reads each checked row's product id and price box into
 * ProductAgentPriceInfo items and sends them in one call, then rebinds and reports the saved
 * count. On the first request, a rankId of 0 sends the user to the agential rank list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls;

[PrivilegeCheck(Resource.Sales_AgentialRank)]
[ParseChildren(true)]
public class SetProductAgentPrice : AdminFramedTemplatedWebControl
{
    private CustomGridView grdProduct;
    private IButton btnOk;
    private ProductSearch productSearch;
    private CurrentPage currentPage;
    private Pager pager;
    private Label lblAgentRank;

    protected override void OnInit(EventArgs e)
    {
        if (SkinName == null)
        {
            ExternalSkinFileName = "Admin/ProductCatalog/Skin-SetProductAgentPrice.ascx";
        }
        else
        {
            ExternalSkinFileName = SkinName;
        }
        base.OnInit(e);
    }

    protected override void AttachChildControls()
    {
        grdProduct = (CustomGridView)FindControl("grdProduct");
        productSearch = (ProductSearch)FindControl("productSearch");
        btnOk = ButtonManager.Create(FindControl("btnOk"));
        currentPage = (CurrentPage)FindControl("currentPage");
        pager = (Pager)FindControl("pager");
        lblAgentRank = (Label)FindControl("lblAgentRank");
        productSearch.ReSearch += productSearch_ReSearch;
        btnOk.Click += btnOk_Click;
        pager.IndexChanged += pager_IndexChanged;
        if (!Page.IsPostBack)
        {
            // A missing or non-numeric rankId gives 0 through SafeInt, so the page redirects to
            // the rank list.
            if (GetRankId == 0)
            {
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData
                                                          .FormatUrl(
                                                              "admin_ManageAgentialRank"));
            }
            else
            {
                this.lblAgentRank.Text = Member.GetAgentialRank(GetRankId).Name.ToString();
                this.BindData();
            }
        }
        // This runs on every request, so the checkbox events are registered on postbacks that do
        // not rebind.
        CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
    }

    private void pager_IndexChanged(object sender, EventArgs e)
    {
        BindData();
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        IList<ProductAgentPriceInfo> productAgentPriceList = new List<ProductAgentPriceInfo>();
        CheckBox checkBox;
        int count = 0;
        // Only checked rows are saved; an unchecked row is skipped even if its price box was
        // edited.
        foreach (GridViewRow rw in grdProduct.Rows)
        {
            checkBox = (CheckBox)rw.FindControl("checkboxCol");
            if (checkBox.Checked)
            {
                int productId = Convert.ToInt32(grdProduct.DataKeys[rw.RowIndex].Value, CultureInfo.InvariantCulture);
                var text = (TextBox)rw.FindControl("txtPrice");
                // An empty or unparsable price falls back to the 0M default given here; for
                // example, "abc" saves 0 for that product.
                var info = new ProductAgentPriceInfo(GetRankId, productId, Globals.SafeDecimal(text.Text.Trim(), 0M));
                productAgentPriceList.Add(info);
                count++;
            }
        }
        if (count == 0)
        {
            ShowMsg((string)HttpContext.GetGlobalResourceObject("SetProductAgentPrice", "IDS_ErrorMessage_PleaseCheck"), false, true);
            return;
        }
        // count is reused here to hold the number the service returns, which fills the placeholder
        // of the success message.
        count = SalesManager.SaveProductAgentPriceSettings(GetRankId, productAgentPriceList);
        BindData();
        ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SetProductAgentPrice", "IDS_Message_Add_Success_Number"), count), true);
    }

    private void productSearch_ReSearch(object sender, EventArgs e)
    {
        // A new search starts again from the first page.
        pager.PageIndex = -1;
        BindData();
    }

    private void BindData()
    {
        // The search control's query is changed in place: auction type None, the pager's page
        // index, and the grid's sort column and direction.
        ProductQuery query = productSearch.Item;
        query.AuctionType = AuctionType.None;
        // The page size flows from the query to the pager, so the pager's page count matches what
        // the service returns.
        pager.PageSize = query.Page.PageSize;
        query.Page.PageIndex = pager.PageIndex;
        query.Page.SortBy = grdProduct.SortOrderBy;
        query.Page.SortOrder = grdProduct.SortOrder;
        RecordTable recordTable = SalesManager.GetProductAgentPriceSettings(GetRankId, query);
        grdProduct.DataSource = recordTable.Items;
        grdProduct.DataBind();
        // The same total fills the pager and the page label, and TotalPages is read only after the
        // pager's TotalRecords and PageSize are set.
        pager.TotalRecords = currentPage.TotalRecords = recordTable.TotalRecords;
        currentPage.TotalPages = pager.CalculateTotalPages();
        currentPage.PageIndex = pager.PageIndex;
        CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
    }

    /// <summary>
    /// This is read from the query string on each access and is 0 when rankId is absent or not an
    /// int.
    /// </summary>
    protected int GetRankId => Globals.SafeInt(Page.Request.QueryString["rankId"], 0);
}
