/*
 * Shows an agent the balance detail records of one member, picked by the userId query string and
 * filtered by a start and end date, one page at a time. OnInit chooses the skin template.
 * AttachChildControls finds the skin's controls and wires the search button and pager, and on the
 * first request it checks that the member belongs to the signed-in agent before loading the first
 * page. Every load goes through GetBalanceDetails, which reads the calendars and the pager's
 * current index, so the button and the pager share one query path and differ only in the page
 * index they leave on the pager.
 */
using System;
using Lanvoza.Common;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calendar = Lanvoza.Web.Controls.Calendar;

namespace Lanvoza.Business.Controls {    
    public class AgentSearchMemberBalanceDetails :  AgentTemplatedWebControl {
        private int userId;
        private Repeater rptListItems;
        private ASPNET.WebControls.Pager pager;
        private CurrentPage currentPage;
        private Literal litUser;
        private Calendar calendarStart;
        private Calendar calendarEnd;
        private IButton btnQueryBalanceDetails;

        protected override void OnInit(EventArgs e) {
            // A skin named by the page wins, otherwise the default agent skin is used; the name is
            // set before base.OnInit so it is already in place when the base initialization runs.
            if (SkinName == null) {
                this.ExternalSkinFileName = "Agent/Skin-AgentSearchMemberBalanceDetails.ascx";
            } else {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls() {
            this.userId = Globals.SafeInt(base.Page.Request.QueryString["userId"], 0);
            this.rptListItems = (Repeater)this.FindControl("rptListItems");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.calendarStart = (Calendar)this.FindControl("calendarStart");
            this.calendarEnd = (Calendar)this.FindControl("calendarEnd");
            this.btnQueryBalanceDetails = ButtonManager.Create(this.FindControl("btnQueryBalanceDetails"));
            this.litUser = (Literal)this.FindControl("litUser");
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("AgentBalanceDetails","IDS_PageTitle"), HiContext.Current.Context);
            // Handlers are attached on every request, postbacks included, because ASP.NET raises
            // the click and page change events only to handlers wired during that request.
            this.btnQueryBalanceDetails.Click += new EventHandler(this.btnQueryBalanceDetails_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            // The ownership check runs only on the first request; on postbacks userId is simply
            // read again from the query string.
            if (!base.Page.IsPostBack) {                
                UserMember UserMemberInfo = Users.GetUserMember(userId,false);                
                if (UserMemberInfo != null && UserMemberInfo.ParentUserId == HiContext.Current.User.UserId) {
                    MemberRankInfo memberRank = Member.GetMemberRank(Globals.SafeInt(UserMemberInfo.UserRank.ToString(), 0));
                    // The name is decoded and then encoded once, so a stored "a&amp;b" shows as
                    // a&b rather than with a visible entity; the caption reads like name(rank).
                    this.litUser.Text = HttpUtility.HtmlEncode(Globals.HtmlDecode(UserMemberInfo.Username)) + "(" + memberRank.Name.ToString() + ")";
                this.GetBalanceDetails(this.userId);
                } else {
                    HttpContext.Current.Response.Redirect((Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentManageMembers")));
                }
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e) {
            this.GetBalanceDetails(this.userId);
        }

        private void btnQueryBalanceDetails_Click(object sender, EventArgs e) {
            // A new date range starts again at page 0, so an index left over from an earlier,
            // longer result cannot point past the new last page.
            this.pager.PageIndex = 0;
            this.GetBalanceDetails(this.userId);
        }

        private void GetBalanceDetails(int userid) {
            BalanceDetailsQuery query = new BalanceDetailsQuery();            
            query.FromDate = calendarStart.SelectedDate;
            query.ToDate = calendarEnd.SelectedDate;
            query.Page.PageIndex = this.pager.PageIndex;
            RecordTable balanceDatails = Lanvoza.Common.Member.GetBalanceDetails(userid, query);
            this.rptListItems.DataSource = balanceDatails.Items;
            this.rptListItems.DataBind();
            // TotalRecords must reach the pager before CalculateTotalPages is called on the next
            // line, since the page count is worked out from it.
            this.pager.TotalRecords = this.currentPage.TotalRecords = balanceDatails.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
        }
    }
}
