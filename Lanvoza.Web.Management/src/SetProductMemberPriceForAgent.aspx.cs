/*
 * Lists product price settings for a member rank, looked up by PriceManager from two ranks: the
 * rank of the user given by the agentId query value and the member rank given by rankId, filtered
 * through ProductSearch. BindData fetches that user again on each call and moves paging and sort
 * state between the pager, the grid and the query. Page changes and searches both rebind.
 */
using ASPNET.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Customers.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Runtime.CompilerServices;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Access needs the MemberPriceForAgent privilege.
    /// </summary>
    [ParseChildren(true), PrivilegeCheck(Privilege.MemberPriceForAgent)]
    public class SetProductMemberPriceForAgent : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdProduct;
        private ProductSearch productSearch;
        private Pager pager;
        private int agentId;
        private Label lblMemberRank;
        private int memberRankId;

        /// <summary>
        /// Events are wired on every request. The rank name and the first grid load happen only on
        /// a first load.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.memberRankId = Globals.SafeInt(base.Page.Request.QueryString["rankId"], 0);
            this.agentId = Globals.SafeInt(base.Page.Request.QueryString["agentId"], 0);
            this.grdProduct = (CustomGridView) this.FindControl("grdProduct");
            this.productSearch = (ProductSearch) this.FindControl("productSearch");
            this.pager = (Pager) this.FindControl("pager");
            this.lblMemberRank = (Label) this.FindControl("lblMemberRank");
            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(this.productSearch_ReSearch);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            if (!base.Page.IsPostBack)
            {
                this.lblMemberRank.Text = MemberManager.GetMemberRank(this.memberRankId).Name.ToString();
                this.BindData();
            }
        }

        /// <summary>
        /// The user is read again on every bind, and PriceManager receives that user's UserRank
        /// value, not agentId itself, together with memberRankId.
        /// </summary>
        private void BindData()
        {
            User user = Users.GetUser(this.agentId, true);
            ProductQuery item = this.productSearch.Item;
            this.pager.PageSize = item.Page.PageSize;
            item.Page.PageIndex = this.pager.PageIndex;
            item.Page.SortBy = this.grdProduct.SortOrderBy;
            item.Page.SortOrder = this.grdProduct.SortOrder;
            DbQueryResult productPriceSettings = PriceManager.GetProductPriceSettings(user.UserRank.Value, this.memberRankId, item);
            this.grdProduct.DataSource = productPriceSettings.Data;
            this.grdProduct.DataBind();
            this.pager.TotalRecords = productPriceSettings.TotalRecords;
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// A new search sets the pager index to 1 before rebinding.
        /// </summary>
        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            this.pager.PageIndex = 1;
            this.BindData();
        }
    }
}
