/*
 * Shows a paged list of frozen-balance records for the user in the userId query string, under the
 * user's name and rank. There are no filter controls or query button. AttachChildControls finds
 * the grid and paging controls, and on the first request it checks the user, sets the label and
 * loads the list through GetBalanceFreezeDetails.
 */
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Backstage.Controls
{
	[PrivilegeCheck(Resource.Member_BalanceFreezeDetails), ParseChildren(true)]
	public class BalanceFreezeDetails : AdminFramedTemplatedWebControl
	{
		private Lanvoza.Web.Controls.CustomGridView grdBalanceFreezeDetails;

		private ASPNET.WebControls.Pager pager;

		private Lanvoza.Web.Controls.CurrentPage currentPage;

		private Literal litUser;

		protected int GetUserId
		{
			get
			{
				return Globals.SafeInt(this.Page.Request.QueryString["userId"], 0);
			}
		}

		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				base.ExternalSkinFileName = "Admin/Membership/Skin-BalanceFreezeDetails.ascx";
			}
			else
			{
				base.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.grdBalanceFreezeDetails = (Lanvoza.Web.Controls.CustomGridView)this.FindControl("grdBalanceFreezeDetails");
			this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
			this.currentPage = (Lanvoza.Web.Controls.CurrentPage)this.FindControl("currentPage");
			this.litUser = (Literal)this.FindControl("litUser");
			// User checks and loading happen on the first request only.
			if (!this.Page.IsPostBack)
			{
				// A missing or non-numeric userId yields 0, and the page then redirects to the
				// account summary.
				if (this.GetUserId == 0)
				{
					HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_AccountSummarys"));
					return;
				}
				User user = Users.GetUser(new int?(this.GetUserId), false);
				if (user.IsAgent)
				{
					AgentialRankInfo agentialRank = Lanvoza.Common.Member.GetAgentialRank(((UserAgent)user).AgentRank.Value);
					// When no agent rank is found, the label shows the username alone instead of
					// an empty bracket.
					this.litUser.Text = HttpUtility.HtmlEncode(Globals.HtmlDecode(user.Username) + ((agentialRank != null) ? ("(" + agentialRank.Name.ToString() + ")") : string.Empty));
				}
				// For a user who is both agent and member, this later branch sets the final label.
				if (user.IsMember)
				{
					MemberRankInfo memberRank = Lanvoza.Common.Member.GetMemberRank(((UserMember)user).UserRank.Value);
					if (memberRank != null)
					{
						this.litUser.Text = HttpUtility.HtmlEncode(Globals.HtmlDecode(user.Username) + "(" + memberRank.Name.ToString() + ")");
					}
					else
					{
						this.litUser.Text = HttpUtility.HtmlEncode(Globals.HtmlDecode(user.Username));
					}
				}
				this.GetBalanceFreezeDetails();
			}
		}

		/// <summary>
		/// Only the page index is set on the query; all other criteria keep
		/// BalanceFreezeDetailsQuery's defaults.
		/// </summary>
		public void GetBalanceFreezeDetails()
		{
			BalanceFreezeDetailsQuery balanceFreezeDetailsQuery = new BalanceFreezeDetailsQuery();
			balanceFreezeDetailsQuery.Page.PageIndex = this.pager.PageIndex;
			RecordTable balanceFreezeDetails = Lanvoza.Common.Member.GetBalanceFreezeDetails(this.GetUserId, balanceFreezeDetailsQuery);
			this.grdBalanceFreezeDetails.DataSource = balanceFreezeDetails.Items;
			this.grdBalanceFreezeDetails.DataBind();
			this.pager.TotalRecords = (this.currentPage.TotalRecords = balanceFreezeDetails.TotalRecords);
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
		}
	}
}
