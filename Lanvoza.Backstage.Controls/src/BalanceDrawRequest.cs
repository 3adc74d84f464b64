/*
 * Lists balance withdrawal requests for the user in the userId query string and lets an
 * administrator agree to or refuse pending ones. The list is paged and filtered by date range and
 * request status. Setup follows the other detail views: skin choice in OnInit, control lookup and
 * wiring in AttachChildControls, and a first-load user label, default dates and initial load. Grid
 * row commands change a request's status through MemberManager and then reload the list via
 * GetBalanceDrawRequest, which the pager and query button also use.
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
	[PrivilegeCheck(Resource.Member_ReCharges_Manage), ParseChildren(true)]
	public class BalanceDrawRequest : AdminFramedTemplatedWebControl
	{
		private Lanvoza.Web.Controls.CustomGridView grdBalanceDrawRequest;

		private ASPNET.WebControls.Pager pager;

		private Lanvoza.Web.Controls.CurrentPage currentPage;

		private Literal litUser;

		private Lanvoza.Web.Controls.Calendar calendarStart;

		private Lanvoza.Web.Controls.Calendar calendarEnd;

		private BalanceDrawRequestStatusDropDownList dropBanlanceDrawRequestStatus;

		private Lanvoza.Web.Controls.IButton btnQueryBalanceDrawRequest;

		/// <summary>
		/// Returns 0 when userId is missing or not numeric; the first load redirects in that case.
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
				base.ExternalSkinFileName = "Admin/Membership/Skin-BalanceDrawRequest.ascx";
			}
			else
			{
				base.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.grdBalanceDrawRequest = (Lanvoza.Web.Controls.CustomGridView)this.FindControl("grdBalanceDrawRequest");
			this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
			this.currentPage = (Lanvoza.Web.Controls.CurrentPage)this.FindControl("currentPage");
			this.litUser = (Literal)this.FindControl("litUser");
			this.calendarStart = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarStart");
			this.calendarEnd = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarEnd");
			this.dropBanlanceDrawRequestStatus = (BalanceDrawRequestStatusDropDownList)this.FindControl("dropBanlanceDrawRequestStatus");
			this.btnQueryBalanceDrawRequest = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnQueryBalanceDrawRequest"));
			this.btnQueryBalanceDrawRequest.Click += new EventHandler(this.btnQueryBalanceDrawRequest_Click);
			// RowCommand is wired on every request because row buttons always arrive as postbacks.
			this.grdBalanceDrawRequest.RowCommand += new GridViewCommandEventHandler(this.grdBalanceDrawRequest_RowCommand);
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
				if (user.IsAgent)
				{
					Lanvoza.Common.AgentialRankInfo agentialRank = Lanvoza.Common.Member.GetAgentialRank(((UserAgent)user).AgentRank.Value);
					this.litUser.Text = HttpUtility.HtmlEncode(Globals.HtmlDecode(user.Username) + "(" + agentialRank.Name.ToString() + ")");
				}
				// A user who is both agent and member ends up with the member label, since this
				// branch runs last.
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
				// This uses the same default window as balance details: the first of the current
				// UTC month up to now plus one day. On day 17 that means going back 16 days.
				this.calendarStart.SelectedDate = new DateTime?(DateTime.UtcNow.AddDays((double)(-DateTime.UtcNow.Day + 1)));
				this.calendarEnd.SelectedDate = new DateTime?(DateTime.UtcNow.AddDays(1.0));
				this.GetBalanceDrawRequest();
			}
		}

		/// <summary>
		/// Both commands follow one flow. The handler reads the request id from the clicked row's
		/// data key, reloads the request and stops with a message unless it is still WaitDealing.
		/// It then sets the new status and passes the request to
		/// MemberManager.DealBalanceDrawRequest. Only a Success result reloads the grid; any other
		/// result shows the unknown-error message and leaves the grid as it was.
		/// </summary>
		private void grdBalanceDrawRequest_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			// The button that raised the command sits inside a GridViewRow, whose RowIndex selects
			// the matching DataKeys entry.
			int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
			if (e.CommandName == "UnLineReCharge")
			{
				// The key is unboxed as long, so the grid's data key must hold a long; a boxed int
				// or other type would throw InvalidCastException.
				long num = (long)this.grdBalanceDrawRequest.DataKeys[rowIndex].Value;
				BalanceDrawRequestInfo balanceDrawRequest = MemberManager.GetBalanceDrawRequest(num);
				// The status comes from the freshly loaded request rather than the rendered row. A
				// request that was handled after the page was shown is therefore reported here
				// instead of being dealt with again.
				if (balanceDrawRequest.RequestStatus != BalanceDrawRequestStatus.WaitDealing)
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BalanceDrawRequest", "IDS_Message_DealRequest_NotDealing"), false, true);
					return;
				}
				// The "UnLineReCharge" command agrees to the request.
				balanceDrawRequest.RequestStatus = BalanceDrawRequestStatus.Agree;
				BalanceDrawRequestActionStatus balanceDrawRequestActionStatus = MemberManager.DealBalanceDrawRequest(balanceDrawRequest);
				if (balanceDrawRequestActionStatus == BalanceDrawRequestActionStatus.Success)
				{
					this.GetBalanceDrawRequest();
					return;
				}
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BalanceDrawRequest", "IDS_ErrorMessage_DealRequest_UnKnowError"), false);
			}
			if (e.CommandName == "RefuseRequest")
			{
				long num2 = (long)this.grdBalanceDrawRequest.DataKeys[rowIndex].Value;
				BalanceDrawRequestInfo balanceDrawRequest2 = MemberManager.GetBalanceDrawRequest(num2);
				if (balanceDrawRequest2.RequestStatus != BalanceDrawRequestStatus.WaitDealing)
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BalanceDrawRequest", "IDS_Message_DealRequest_NotDealing"), false, true);
					return;
				}
				// The "RefuseRequest" command runs the same steps with the Refused status.
				balanceDrawRequest2.RequestStatus = BalanceDrawRequestStatus.Refused;
				BalanceDrawRequestActionStatus balanceDrawRequestActionStatus2 = MemberManager.DealBalanceDrawRequest(balanceDrawRequest2);
				if (balanceDrawRequestActionStatus2 == BalanceDrawRequestActionStatus.Success)
				{
					this.GetBalanceDrawRequest();
					return;
				}
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BalanceDrawRequest", "IDS_ErrorMessage_DealRequest_UnKnowError"), false);
			}
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.GetBalanceDrawRequest();
		}

		private void btnQueryBalanceDrawRequest_Click(object sender, EventArgs e)
		{
			// Goes back to the first page because new filters can shrink the result below the
			// current page.
			this.pager.PageIndex = 0;
			this.GetBalanceDrawRequest();
		}

		/// <summary>
		/// Rebuilds the query from the current calendars, status filter and pager index on every
		/// call, so it always reflects what is on screen.
		/// </summary>
		public void GetBalanceDrawRequest()
		{
			BalanceDrawRequestQuery balanceDrawRequestQuery = new BalanceDrawRequestQuery();
			balanceDrawRequestQuery.FromDate = this.calendarStart.SelectedDate;
			balanceDrawRequestQuery.ToDate = this.calendarEnd.SelectedDate;
			balanceDrawRequestQuery.DealResult = this.dropBanlanceDrawRequestStatus.SelectedValue;
			balanceDrawRequestQuery.Page.PageIndex = this.pager.PageIndex;
			RecordTable balanceDrawRequests = Lanvoza.Common.Member.GetBalanceDrawRequests(this.GetUserId, balanceDrawRequestQuery);
			this.grdBalanceDrawRequest.DataSource = balanceDrawRequests.Items;
			this.grdBalanceDrawRequest.DataBind();
			// Both displays share one total, and the pager needs it before it calculates the page
			// count on the next line.
			this.pager.TotalRecords = (this.currentPage.TotalRecords = balanceDrawRequests.TotalRecords);
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
		}
	}
}
