/*
 * Shows the balance freeze records of one member to that member's parent agent, filtered by start
 * and end date and split into pages. After OnInit picks the skin, AttachChildControls binds the
 * skin's controls and hooks up the search button and pager when they are present. On the first
 * request it either loads the first page or redirects when the member is missing or is not under
 * the current agent. GetBalanceFreezeDetails is the single loader: it reads the calendars and the
 * pager index, fetches one page of records and updates both the repeater and the paging displays.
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
    public class AgentSearchMemberBalanceFreezeDetails :  AgentTemplatedWebControl {
        private int userId;
        private Repeater rptListItems;
        private ASPNET.WebControls.Pager pager;
        private CurrentPage currentPage;
        private Literal litUser;
        private Calendar calendarStart;
        private Calendar calendarEnd;
        private IButton btnSearch;

        protected override void OnInit(EventArgs e) {
            // With no SkinName set, the default agent freeze skin is used, and the choice is made
            // before base.OnInit runs.
            if (SkinName == null) {
                this.ExternalSkinFileName = "Agent/Skin-AgentSearchMemberBalanceFreezeDetails.ascx";
            } else {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls() {
            this.userId = Globals.SafeInt(this.Page.Request.QueryString["userId"], 0);
            this.rptListItems = (Repeater)this.FindControl("rptListItems");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");            
            this.litUser = (Literal)this.FindControl("litUser");
            this.calendarStart = (Calendar)this.FindControl("calendarStart");
            this.calendarEnd = (Calendar)this.FindControl("calendarEnd");
            this.btnSearch = ButtonManager.Create(this.FindControl("btnSearch"));
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("AgentBalanceFreezeDetails","IDS_PageTitle"), HiContext.Current.Context);
            if (this.btnSearch != null) {
                this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            }
            if (this.pager != null) {
                this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            }
            // Postbacks skip this block, so the member check and the caption are applied only on
            // the first request; later loads come from the search and pager handlers.
            if (!this.Page.IsPostBack) {                
                UserMember UserMemberInfo = Users.GetUserMember(userId, false);                
                if (UserMemberInfo != null && UserMemberInfo.ParentUserId == HiContext.Current.User.UserId) {
                    MemberRankInfo memberRank = Member.GetMemberRank(Globals.SafeInt(UserMemberInfo.UserRank.ToString(), 0));
                    // Gives text such as name(rank); decoding first and then encoding once keeps
                    // an already encoded name from being shown with visible entities.
                    this.litUser.Text = HttpUtility.HtmlEncode(Globals.HtmlDecode(UserMemberInfo.Username)) + "(" + memberRank.Name.ToString() + ")";
                this.GetBalanceFreezeDetails(this.userId);
                } else {
                    HttpContext.Current.Response.Redirect((Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentManageMembers")));
                }
            }
        }

        public void GetBalanceFreezeDetails(int userid) {
            BalanceFreezeDetailsQuery query = new BalanceFreezeDetailsQuery();
            query.FromDate = calendarStart.SelectedDate;
            query.ToDate = calendarEnd.SelectedDate;
            // The pager's index is used as it stands: the page it moved to after IndexChanged, or
            // 0 after a search.
            query.Page.PageIndex = this.pager.PageIndex;
            RecordTable balanceFreezeDetails = Lanvoza.Common.Member.GetBalanceFreezeDetails(userid, query);
            this.rptListItems.DataSource = balanceFreezeDetails.Items;
            this.rptListItems.DataBind();
            this.pager.TotalRecords = this.currentPage.TotalRecords = balanceFreezeDetails.TotalRecords;
            // The page count is taken from the pager after its TotalRecords was set, then copied
            // with the index to the current page display.
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
        }

        private void pager_IndexChanged(object sender, EventArgs e) {
            this.GetBalanceFreezeDetails(this.userId);
        }
       
        private void btnSearch_Click(object sender, EventArgs e) {
            // Going back to page 0 before loading keeps a changed date range from being read at an
            // index past its last page.
            this.pager.PageIndex = 0;
            this.GetBalanceFreezeDetails(this.userId);
        }
    }
}
