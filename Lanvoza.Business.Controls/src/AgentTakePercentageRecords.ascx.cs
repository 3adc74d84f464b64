/*
 * Shows the current user's deduction records of type User in a paged repeater, optionally limited
 * by start and end dates from two calendars. First load throws AccessDeniedException for users who
 * are not agents, and otherwise binds the first page. The search button restarts paging at the
 * first page. Paging and searching both rebuild the query from the calendars on every bind, so the
 * date filter stays in effect across pages.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
    public class AgentTakePercentageRecords : AgentTemplatedWebControl
    {
        private Repeater rptListItems;
        private ASPNET.WebControls.Pager pager;
        private CurrentPage currentPage;
        private Lanvoza.Web.Controls.Calendar calendarStart;
        private Lanvoza.Web.Controls.Calendar calendarEnd;
        private IButton btnAgentTakePercentageRecords;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                ExternalSkinFileName = "Agent/Skin-AgentTakePercentageRecords.ascx";
            }
            else
            {
                ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            rptListItems = (Repeater)this.FindControl("rptListItems");
            pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            currentPage = (CurrentPage)this.FindControl("currentPage");
            calendarStart = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarStart");
            calendarEnd = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarEnd");
            btnAgentTakePercentageRecords = ButtonManager.Create(this.FindControl("btnAgentTakePercentageRecords"));

            this.btnAgentTakePercentageRecords.Click += new EventHandler(btnAgentTakePercentageRecords_Click);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            HiContext context = HiContext.Current;
            // The page title is added on every request, postbacks included.
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("AgentTakePercentageRecords", "IDS_PageTitle"), context.Context);
            if (!Page.IsPostBack)
            {
                // This check sits inside the first-load branch, so it is made only when the page
                // is not posted back.
                if (!HiContext.Current.User.IsAgent)
                    throw new AccessDeniedException();
                GetTakePercentageRecords();
            }

        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            GetTakePercentageRecords();
        }

        private void btnAgentTakePercentageRecords_Click(object sender, EventArgs e)
        {
            // Resets to the first page so that a narrower date range does not keep an out-of-range
            // page index.
            pager.PageIndex = 0;
            GetTakePercentageRecords();
        }

        /// <summary>
        /// Builds a fresh query on every call, so each date bound comes only from the calendar's
        /// current selection.
        /// </summary>
        private void GetTakePercentageRecords()
        {
            DeductRequestQuery query = new DeductRequestQuery();
            query.DeductType = Lanvoza.Common.DeductRequestType.User;
            // A date bound is set only when its calendar has a selection; otherwise the query
            // keeps its default.
            if (calendarStart.SelectedDate != null)
            {
                query.FromDate = calendarStart.SelectedDate;
            }

            if (calendarEnd.SelectedDate != null)
            {
                query.ToDate = calendarEnd.SelectedDate;
            }
            // Only the page index is copied into the query; the page size is left at the query's
            // default.
            query.Page.PageIndex = pager.PageIndex;
            // Records are always fetched for the signed-in user's id, not for an id taken from the
            // request.
            RecordTable takePercentageRecords = Member.GetTakePercentageRecords(HiContext.Current.User.UserId, query);
            rptListItems.DataSource = takePercentageRecords.Items;
            rptListItems.DataBind();
            // The total is assigned before CalculateTotalPages reads the pager.
            pager.TotalRecords = currentPage.TotalRecords = takePercentageRecords.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
        }
    }
}
