/*
 * Admin page for setting per-product prices for one member rank, whose id comes from the rankId
 * query value. Rows are read with Sales.GetProductMemberPriceSettings, filtered by the
 * ProductSearch control and paged by the Pager; a search, a page change or the first load each
 * lead to BindData. Saving builds ProductMemberPriceInfo items from the checked rows, sends them
 * through SalesManager.SaveProductMemberPriceSettings, rebinds and reports the saved count. On the
 * first request, a rankId of 0 sends the user to the member rank list.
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

[PrivilegeCheck(Resource.Sales_MemberRank)]
[ParseChildren(true)]
public class SetProductMemberPrice : AdminFramedTemplatedWebControl
{
    private GridView grdProduct;
    private IButton btnOk;
    private ProductSearch productSearch;
    private CurrentPage currentPage;
    private Pager pager;
    private Label lblMemberRank;

    protected override void OnInit(EventArgs e)
    {
        if (SkinName == null)
        {
            ExternalSkinFileName = "Admin/ProductCatalog/Skin-SetProductMemberPrice.ascx";
        }
        else
        {
            ExternalSkinFileName = SkinName;
        }
        base.OnInit(e);
    }

    protected override void AttachChildControls()
    {
        grdProduct = (GridView)FindControl("grdProduct");
        productSearch = (ProductSearch)FindControl("productSearch");
        btnOk = ButtonManager.Create(FindControl("btnOk"));
        currentPage = (CurrentPage)FindControl("currentPage");
        pager = (Pager)FindControl("pager");
        lblMemberRank = (Label)FindControl("lblMemberRank");
        productSearch.ReSearch += productSearch_ReSearch;
        btnOk.Click += btnOk_Click;
        pager.IndexChanged += pager_IndexChanged;
        if (!Page.IsPostBack)
        {
            // A missing or non-numeric rankId gives 0 through SafeInt, so the page redirects
            // instead of loading.
            if (GetRankId == 0)
            {
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData
                                                          .FormatUrl(
                                                              "admin_ManageMemberRank"));
            }
            else
            {
                lblMemberRank.Text = Member.GetMemberRank(GetRankId).Name.ToString();
                BindData();
            }
        }
        CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
    }

    private void pager_IndexChanged(object sender, EventArgs e)
    {
        BindData();
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        IList<ProductMemberPriceInfo> productMemberPriceList = new List<ProductMemberPriceInfo>();
        CheckBox checkBox;
        int count = 0;
        // The id comes from each checked row's DataKey and the price from that row's txtPrice box.
        foreach (GridViewRow rw in this.grdProduct.Rows)
        {
            checkBox = (CheckBox)rw.FindControl("checkboxCol");
            if (checkBox.Checked)
            {
                int productId = Convert.ToInt32(this.grdProduct.DataKeys[rw.RowIndex].Value, CultureInfo.InvariantCulture);
                var text = (TextBox)rw.FindControl("txtPrice");
                // An empty or unparsable price falls back to the 0M default given here.
                var info = new ProductMemberPriceInfo(GetRankId, productId, Globals.SafeDecimal(text.Text.Trim(), 0M));
                productMemberPriceList.Add(info);
                count++;
            }
        }
        if (count == 0)
        {
            ShowMsg((string)HttpContext.GetGlobalResourceObject("SetProductMemberPrice", "IDS_ErrorMessage_PleaseCheck"), false, true);
            return;
        }
        // count now holds the number the service returns, which fills the placeholder of the
        // success message.
        count = SalesManager.SaveProductMemberPriceSettings(GetRankId, productMemberPriceList);
        BindData();
        ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SetProductMemberPrice", "IDS_Message_Add_Success_Number"), count), true);
    }

    private void productSearch_ReSearch(object sender, EventArgs e)
    {
        // This rebinds with whatever page index the pager currently holds.
        BindData();
    }

    private void BindData()
    {
        // The search control's query is changed in place with the pager's page index and auction
        // type None; no grid sort is passed here.
        ProductQuery query = productSearch.Item;
        pager.PageSize = query.Page.PageSize;
        query.Page.PageIndex = pager.PageIndex;
        query.AuctionType = AuctionType.None;
        RecordTable recordTable = Sales.GetProductMemberPriceSettings(GetRankId, query);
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
