/*
 * Lists the members referred by the signed-in user in a paged, sortable grid, filtered by an
 * AgentMemberSearch panel from the same skin. BindData combines the panel's query with the pager's
 * position, the grid's sort settings and the current user's id, then fetches one page of members.
 * It then updates the grid, pager and page counter together. It runs on first load, after a page
 * change and after a new search.
 */
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using System;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using System.Web.UI;
using System.Web.UI.HtmlControls;
namespace Lanvoza.Business.Controls
{
    public class ReferralMembers : UserTemplatedWebControl
    {
        #region Fields

        private AgentMemberSearch agentMemberSearch;
        private ASPNET.WebControls.Pager pager;

        private CurrentPage currentPage;
        private CustomGridView grdMemberList;
        #endregion
        #region Methods
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                ExternalSkinFileName = "User/Skin-ReferralMembers.ascx";
            else
                ExternalSkinFileName = SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            grdMemberList = (CustomGridView)FindControl("grdMemberList");
            agentMemberSearch = (AgentMemberSearch)FindControl("agentMemberSearch");
            pager = (ASPNET.WebControls.Pager)FindControl("pager");
            currentPage = (CurrentPage)FindControl("currentPage");
            if (agentMemberSearch != null)
            {
                this.agentMemberSearch.ReSearch += new AgentMemberSearch.ReSearchEventHandler(agentMemberSearch_ReSearch);
            }
            if (pager != null)
            {
                this.pager.IndexChanged += new System.EventHandler(this.pager_IndexChanged);
            }
            if (!Page.IsPostBack)
            {
                this.BindData();
            }
        }

        private void pager_IndexChanged(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        private void agentMemberSearch_ReSearch(object sender, System.EventArgs e)
        {
            // A new search starts again at the first page, because the old index may lie past the
            // end of the new result.
            this.pager.PageIndex = 0;
            this.BindData();
        }
            
        protected void BindData()
        {
            MemberQuery query = agentMemberSearch.Item;
            // The page size comes from the search panel and is pushed to the pager before the
            // index is read, so the pager and the query agree on page boundaries.
            pager.PageSize = query.PageSize;
            query.PageIndex = pager.PageIndex;
            query.SortBy = this.grdMemberList.SortOrderBy;
            query.SortOrder = this.grdMemberList.SortOrder;
            // The referral filter is always set to the current user, overriding whatever the
            // search panel supplied.
            query.ReferralUserId = HiContext.Current.User.UserId;

            RecordSet<int, UserMember> members = Lanvoza.SystemServices.Users.GetMembers(query);
            grdMemberList.DataSource = members.Items;
            grdMemberList.DataBind();
            pager.TotalRecords = this.currentPage.TotalRecords = members.TotalRecords;
            this.currentPage.TotalPages = pager.CalculateTotalPages();
            this.currentPage.PageIndex = pager.PageIndex;

        }

        #endregion
    }
}
