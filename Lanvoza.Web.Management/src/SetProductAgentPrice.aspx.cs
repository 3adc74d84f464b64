/*
 * Lets an administrator set product prices for one agent rank, chosen by the rankId query value.
 * The rank's pricing rule (price type, operation and value) can be saved either with no category
 * or for the category picked in dropCategoriesSet. Separate prices can also be saved for the
 * products checked in the grid. Every handler that changes what is shown ends in BindData, which
 * copies paging and sorting between the pager, the grid and the ProductSearch query and reloads
 * the grid through PriceManager. Category changes, searches and rank saves reset the pager index
 * to 0 before rebinding, while page changes rebind with the index as it is.
 */
namespace Lanvoza.Web.Management
{
    using ASPNET.WebControls;
    using Lanvoza.Commodities.Components;
    using Lanvoza.Customers.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Access needs the AgentRankSetting privilege, and ParseChildren(true) makes child elements in
    /// the markup parse as properties, not as controls.
    /// </summary>
    [ParseChildren(true), PrivilegeCheck(Privilege.AgentRankSetting)]
    public class SetProductAgentPrice : AdminFramedTemplatedWebControl
    {
        private Lanvoza.Web.Controls.ProductCategoriesDropDownList dropCategoriesSet;
        private PriceTypeDropDownList dropPriceType;
        private PriceOperationsDownList dropPriceOperateions;
        private TextBox txtValue;
        private IButton btnOk;
        private IButton btnSaveRank;
        private CustomGridView grdProduct;
        private ProductSearch productSearch;
        private Pager pager;
        private Label lblAgentRank;
        /// <summary>
        /// Set from the rankId query value on every request, with 0 as the fallback given to
        /// Globals.SafeInt. On a first load, 0 sends the user back to the rank list.
        /// </summary>
        private int userRankId;

        /// <summary>
        /// Runs on every request. Controls are looked up and events wired each time so postback
        /// events reach their handlers. The form is filled from the stored rank only on the first
        /// load, so on postbacks the values the user typed are kept.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.userRankId = Globals.SafeInt(base.Page.Request.QueryString["rankId"], 0);
            this.dropCategoriesSet = (Lanvoza.Web.Controls.ProductCategoriesDropDownList) this.FindControl("dropCategoriesSet");
            // AutoPostBack makes a category change post back at once and raise
            // SelectedIndexChanged, which refills the form for that category.
            this.dropCategoriesSet.AutoPostBack = true;
            this.dropCategoriesSet.DataBind();
            this.dropPriceType = (PriceTypeDropDownList) this.FindControl("dropPriceType");
            this.dropPriceOperateions = (PriceOperationsDownList) this.FindControl("dropPriceOperateions");
            this.txtValue = (TextBox) this.FindControl("txtValue");
            this.btnSaveRank = ButtonManager.Create(this.FindControl("btnSaveRank"));
            this.grdProduct = (CustomGridView) this.FindControl("grdProduct");
            this.productSearch = (ProductSearch) this.FindControl("productSearch");
            this.btnOk = ButtonManager.Create(this.FindControl("btnOk"));
            this.pager = (Pager) this.FindControl("pager");
            this.lblAgentRank = (Label) this.FindControl("lblAgentRank");
            this.dropCategoriesSet.SelectedIndexChanged += new EventHandler(this.dropCategoriesSet_SelectedIndexChanged);
            this.btnSaveRank.Click += new EventHandler(this.btnSaveRank_Click);
            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(this.productSearch_ReSearch);
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            if (!base.Page.IsPostBack)
            {
                // With no rank there is nothing to edit, so the first load redirects to the agent
                // rank list instead of binding.
                if (this.userRankId == 0)
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageAgentialRank"));
                }
                else
                {
                    // The form starts with the rank's own rule, the one that applies when no
                    // category is chosen. F2 shows the value with two decimals, so 5 appears as
                    // 5.00.
                    UserRankInfo agentialRank = AgentManager.GetAgentialRank(this.userRankId);
                    this.dropPriceType.SelectedValue = agentialRank.PriceType;
                    this.dropPriceOperateions.SelectedValue = agentialRank.PriceOperations;
                    this.txtValue.Text = agentialRank.PriceValue.ToString("F2");
                    this.lblAgentRank.Text = agentialRank.Name;
                    this.BindData();
                }
            }
            // Registered on every request, postbacks included, so the grid's check boxes keep
            // their client script even when BindData does not run.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        /// <summary>
        /// Reloads the grid for the current filter, page and sort. The page size flows from the
        /// query into the pager, but the page index flows from the pager into the query, so callers
        /// set pager.PageIndex before calling. TotalRecords lets the pager work out how many pages
        /// there are.
        /// </summary>
        private void BindData()
        {
            ProductQuery item = this.productSearch.Item;
            this.pager.PageSize = item.Page.PageSize;
            item.Page.PageIndex = this.pager.PageIndex;
            item.Page.SortBy = this.grdProduct.SortOrderBy;
            item.Page.SortOrder = this.grdProduct.SortOrder;
            DbQueryResult productPriceSettings = PriceManager.GetProductPriceSettings(this.userRankId, item);
            this.grdProduct.DataSource = productPriceSettings.Data;
            this.grdProduct.DataBind();
            this.pager.TotalRecords = productPriceSettings.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        /// <summary>
        /// Builds one ProductPriceInfo for each checked row on the page now shown. Rows on other
        /// pages are not read.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            IList<ProductPriceInfo> priceList = new List<ProductPriceInfo>();
            int rowNum = 0;
            foreach (GridViewRow row in this.grdProduct.Rows)
            {
                CheckBox checkRow = (CheckBox) row.FindControl("checkboxCol");
                if (checkRow.Checked)
                {
                    // The product id is taken from the grid's DataKeys for that row, not from a
                    // visible cell.
                    int productId = Convert.ToInt32(this.grdProduct.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    TextBox txtPrice = (TextBox) row.FindControl("txtPrice");
                    // The typed price is trimmed and passed to Globals.SafeDecimal with 0 as the
                    // fallback value.
                    ProductPriceInfo item = new ProductPriceInfo(this.userRankId, productId, Globals.SafeDecimal(txtPrice.Text.Trim(), 0M));
                    priceList.Add(item);
                    rowNum++;
                }
            }
            // If nothing is checked, nothing is saved and a prompt to check rows is shown.
            if (rowNum == 0)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("SetProductAgentPrice", "IDS_ErrorMessage_PleaseCheck"), false, true);
            }
            else
            {
                // rowNum is overwritten with the count that the save returns, so the message
                // reports that number rather than the number of checked rows.
                rowNum = PriceManager.SaveProductPriceSettings(this.userRankId, priceList);
                // Rebinding shows the stored prices. The pager index is not touched, so the same
                // page stays in view.
                this.BindData();
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("SetProductAgentPrice", "IDS_Message_Add_Success_Number"), new object[] { rowNum }), true);
            }
        }

        /// <summary>
        /// Saves the rank's rule for the selected category, or with no category when
        /// dropCategoriesSet has no value, then lists that category's products.
        /// </summary>
        private void btnSaveRank_Click(object sender, EventArgs e)
        {
            // Only RankId and the three price fields are set, and every other member of
            // UserRankInfo keeps its default.
            UserRankInfo rank = new UserRankInfo();
            rank.RankId = this.userRankId;
            rank.PriceType = this.dropPriceType.SelectedValue;
            rank.PriceOperations = this.dropPriceOperateions.SelectedValue;
            rank.PriceValue = Globals.SafeDecimal(this.txtValue.Text, 0M);
            // Operation "/" with value 0 is refused before saving. For example, "/" with 0 stops
            // here, while "/" with 0.5 goes on to the next check.
            if ((rank.PriceOperations == "/") && (rank.PriceValue == 0M))
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Message_0Error"), false);
            }
            else if (rank.PriceValue > 100000M)
            {
                // Reached when the value is above 100000. The test is strictly greater, so 150000
                // is refused and exactly 100000 passes.
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Message_MaxError"), false);
            }
            else if (AgentManager.UpdateAgentialRank(rank, this.dropCategoriesSet.SelectedValue))
            {
                // After a successful save, the search is cleared and narrowed to the saved
                // category, the pager goes back to index 0, and the grid reloads to show products
                // under that category.
                this.productSearch.ClearItem();
                this.productSearch.CategoryId = this.dropCategoriesSet.SelectedValue;
                this.pager.PageIndex = 0;
                this.BindData();
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("SetProductAgentPrice", "IDS_Message_Add_Success"), true);
            }
            else
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("SetProductAgentPrice", "IDS_Message_Add_Error"), false);
            }
        }

        /// <summary>
        /// Fills the form with the rule for the newly chosen category. It uses that category's own
        /// rank price when PriceManager returns one, and otherwise the rank's default rule. The
        /// default rule is also used when the empty choice is picked.
        /// </summary>
        private void dropCategoriesSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.dropCategoriesSet.SelectedValue.HasValue)
            {
                CategoryRankPriceInfo categoryRankPrice = PriceManager.GetCategoryRankPrice(this.userRankId, this.dropCategoriesSet.SelectedValue.Value);
                if (categoryRankPrice != null)
                {
                    this.dropPriceType.SelectedValue = categoryRankPrice.PriceType;
                    this.dropPriceOperateions.SelectedValue = categoryRankPrice.PriceOperations;
                    this.txtValue.Text = categoryRankPrice.PriceValue.ToString("F2");
                }
                else
                {
                    UserRankInfo agentialRank = AgentManager.GetAgentialRank(this.userRankId);
                    this.dropPriceType.SelectedValue = agentialRank.PriceType;
                    this.dropPriceOperateions.SelectedValue = agentialRank.PriceOperations;
                    this.txtValue.Text = agentialRank.PriceValue.ToString("F2");
                }
            }
            else
            {
                UserRankInfo agentialRank = AgentManager.GetAgentialRank(this.userRankId);
                this.dropPriceType.SelectedValue = agentialRank.PriceType;
                this.dropPriceOperateions.SelectedValue = agentialRank.PriceOperations;
                this.txtValue.Text = agentialRank.PriceValue.ToString("F2");
            }
            // Whatever rule is shown, the product list is then filtered to the chosen category, or
            // left unfiltered when there is none, and starts again from pager index 0.
            this.productSearch.ClearItem();
            this.productSearch.CategoryId = this.dropCategoriesSet.SelectedValue;
            this.pager.PageIndex = 0;
            this.BindData();
        }

        /// <summary>
        /// BindData copies the pager's current index into the query, so the grid shows the page
        /// just chosen.
        /// </summary>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// A new search returns the pager to index 0, so the results start at the first page.
        /// </summary>
        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            this.pager.PageIndex = 0;
            this.BindData();
        }
    }
}
