/*
 * Lists the members that belong to one agent, whose user id comes from the "userId" query string.
 * On the first request, an id of 0 (missing or non-numeric) redirects to the agent management
 * page; otherwise the agent's name and rank name are shown and the grid is bound. Search, paging
 * and grid rebind events all go through BindData, which limits the query to that agent through
 * ParentUserId. No delete, save or upgrade handlers are wired here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Microsoft.Practices.EnterpriseLibrary.Validation;
namespace Lanvoza.Backstage.Controls
{
	[ParseChildren(true)]
    [PrivilegeCheck(Resource.ManageMembers)]
    public class ManageMembersForAgent : AdminFramedTemplatedWebControl
	{
        private MemberSearch memberSearch;
        private Pager pager;
        private CurrentPage currentPage;
        private Lanvoza.Web.Controls.CustomGridView grdMemberList;
        private Literal litAgent;
		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Membership/Skin-ManageMembersForAgent.ascx";
			}
			else
			{
				this.ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}
		protected override void AttachChildControls()
		{
            this.grdMemberList = (Lanvoza.Web.Controls.CustomGridView)this.FindControl("grdMemberList");
            this.memberSearch = (MemberSearch)this.FindControl("memberSearch");
            this.pager = (Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.litAgent = (Literal)this.FindControl("litAgent");
            if (this.memberSearch != null)
            {
                this.memberSearch.ReSearch += new MemberSearch.ReSearchEventHandler(this.memberSearch_ReSearch);
            }
            if (this.grdMemberList != null)
            {
                this.grdMemberList.ReBindData += new CustomGridView.ReBindDataEventHandler(grdMemberList_ReBindData);
            }
            if (this.pager != null)
            {
                this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            }
			if (!this.Page.IsPostBack)
			{
                // Response.Redirect with a single argument ends the current response, so the else
                // branch never runs for an id of 0.
                if (this.GetUserId == 0)
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageAgents"));
                }
                else
                {
                    UserAgent agent = Users.GetUserAgent(this.GetUserId, false);
                    // AgentRank.Value throws InvalidOperationException if the stored agent has no
                    // rank.
                    AgentialRankInfo agentialRank = Member.GetAgentialRank(agent.AgentRank.Value);
                    // Decoding before encoding keeps stored encoded text from being encoded twice,
                    // e.g. "a&amp;b" shows as "a&b" rather than "a&amp;amp;b".
                    this.litAgent.Text = Globals.HtmlEncode(Globals.HtmlDecode(Users.GetUser(this.GetUserId, false).Username))
                        + "(" + agentialRank.Name + ")";
                    this.BindData();
                }
			}
			// Registered on every request, and again at the end of each BindData.
			CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}

        void grdMemberList_ReBindData(object sender)
        {
            this.BindData();
        }

		private void pager_IndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void memberSearch_ReSearch(object sender, System.EventArgs e)
		{
			// A new search returns to the first page before the query runs again.
			pager.PageIndex = 0;
			this.BindData();
		}
		#region data

		/// <summary>
		/// Uses the same query flow as the full member list: page size from the search query, page
		/// index from the pager, sort from the grid. ParentUserId is set to the agent id so only
		/// that agent's members are returned.
		/// </summary>
		protected void BindData()
		{
            MemberQuery member = memberSearch.Item;
			this.pager.PageSize = member.PageSize;
            member.PageIndex = this.pager.PageIndex;
			member.SortBy = this.grdMemberList.SortOrderBy;
			member.SortOrder = this.grdMemberList.SortOrder;
            member.ParentUserId = this.GetUserId;
            RecordSet<int,UserMember> members = Users.GetMembers(member);
            this.grdMemberList.DataSource = members.Items;
			this.grdMemberList.DataBind();
            this.pager.TotalRecords = this.currentPage.TotalRecords = members.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(((System.Web.UI.Control)this).Page, ((System.Web.UI.Control)this).Page.Form.ClientID);
		}
		#endregion

		#region 属性
        /// <summary>
        /// Read from the URL on every access, so the agent filter holds across postbacks without
        /// view state. A missing or non-numeric value gives 0.
        /// </summary>
        protected int GetUserId
        {
            get
            {
                return Globals.SafeInt(this.Page.Request.QueryString["userId"], 0);
            }
        }
		#endregion
	}
}
