/*
 * Shows a paged list of balance movements for the user named by the userId query string, filtered
 * by date range and trade type. OnInit chooses the skin, and AttachChildControls finds its
 * controls and wires the query button and pager. On first load it also checks the user, writes the
 * user's name and rank to litUser, sets a default date range and loads the list. First load, pager
 * changes and query clicks all end in GetBalanceDetails, which reads the current filters and pager
 * index and rebinds the grid and both paging displays.
 */
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Backstage.Controls
{
	[PrivilegeCheck(Resource.Manage_Statistic), ParseChildren(true)]
	public class BalanceDetails : AdminFramedTemplatedWebControl
	{
		private Lanvoza.Web.Controls.CustomGridView grdBalanceDetails;

		private ASPNET.WebControls.Pager pager;

		private Lanvoza.Web.Controls.CurrentPage currentPage;

		private Literal litUser;

		private Lanvoza.Web.Controls.Calendar calendarStart;

		private Lanvoza.Web.Controls.Calendar calendarEnd;

		private TradeTypeDropDownList dropTradeType;

		private Lanvoza.Web.Controls.IButton btnQueryBalanceDetails;

		/// <summary>
		/// Read from the query string on every access, with 0 as the fallback passed to
		/// Globals.SafeInt; AttachChildControls treats 0 as no user.
		/// </summary>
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
				base.ExternalSkinFileName = "Admin/Membership/Skin-BalanceDetails.ascx";
			}
			else
			{
				base.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.grdBalanceDetails = (Lanvoza.Web.Controls.CustomGridView)this.FindControl("grdBalanceDetails");
			this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
			this.currentPage = (Lanvoza.Web.Controls.CurrentPage)this.FindControl("currentPage");
			this.litUser = (Literal)this.FindControl("litUser");
			this.calendarStart = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarStart");
			this.calendarEnd = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarEnd");
			this.dropTradeType = (TradeTypeDropDownList)this.FindControl("dropTradeType");
			this.btnQueryBalanceDetails = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnQueryBalanceDetails"));
			// Handlers are attached on every request so postback clicks and page changes reach
			// this control.
			this.btnQueryBalanceDetails.Click += new EventHandler(this.btnQueryBalanceDetails_Click);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			if (!this.Page.IsPostBack)
			{
				// Without a user id the page redirects to the account summary URL and loads
				// nothing.
				if (this.GetUserId == 0)
				{
					HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_AccountSummarys"));
					return;
				}
				User user = Users.GetUser(new int?(this.GetUserId), false);
				// The decoded username and rank name are HTML-encoded together, so markup in
				// either part is escaped.
				if (user.IsAgent)
				{
					Lanvoza.Common.AgentialRankInfo agentialRank = Lanvoza.Common.Member.GetAgentialRank(((UserAgent)user).AgentRank.Value);
					this.litUser.Text = HttpUtility.HtmlEncode(Globals.HtmlDecode(user.Username) + "(" + agentialRank.Name.ToString() + ")");
				}
				// If a user is both agent and member, this branch runs second and its text
				// replaces the agent label.
				if (user.IsMember)
				{
					Lanvoza.Common.MemberRankInfo memberRank = Lanvoza.Common.Member.GetMemberRank(((UserMember)user).UserRank.Value);
					if (memberRank != null)
					{
						this.litUser.Text = HttpUtility.HtmlEncode(Globals.HtmlDecode(user.Username) + "(" + memberRank.Name.ToString() + ")");
					}
					else
					{
						this.litUser.Text = HttpUtility.HtmlEncode(Globals.HtmlDecode(user.Username));
					}
				}
				// The default range runs from the first day of the current UTC month to one day
				// ahead. If today is day 17, AddDays(-17 + 1) moves back 16 days to day 1. The end
				// date of now plus one day keeps today's entries inside the range. Both dates keep
				// the current time of day.
				this.calendarStart.SelectedDate = new DateTime?(DateTime.UtcNow.AddDays((double)(-DateTime.UtcNow.Day + 1)));
				this.calendarEnd.SelectedDate = new DateTime?(DateTime.UtcNow.AddDays(1.0));
				this.GetBalanceDetails();
			}
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.GetBalanceDetails();
		}

		private void btnQueryBalanceDetails_Click(object sender, EventArgs e)
		{
			// Goes back to the first page because new filters can yield fewer pages than the
			// current index.
			this.pager.PageIndex = 0;
			this.GetBalanceDetails();
		}

		private void GetBalanceDetails()
		{
			Lanvoza.Common.BalanceDetailsQuery balanceDetailsQuery = new Lanvoza.Common.BalanceDetailsQuery();
			balanceDetailsQuery.FromDate = this.calendarStart.SelectedDate;
			balanceDetailsQuery.ToDate = this.calendarEnd.SelectedDate;
			balanceDetailsQuery.TradeType = this.dropTradeType.SelectedValue;
			balanceDetailsQuery.Page.PageIndex = this.pager.PageIndex;
			RecordTable balanceDetails = Lanvoza.Common.Member.GetBalanceDetails(this.GetUserId, balanceDetailsQuery);
			this.grdBalanceDetails.DataSource = balanceDetails.Items;
			this.grdBalanceDetails.DataBind();
			// Both displays get the same total, and the pager needs it before CalculateTotalPages
			// runs on the next line.
			this.pager.TotalRecords = (this.currentPage.TotalRecords = balanceDetails.TotalRecords);
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
		}
	}
}
