/*
 * Shows the signed-in member's deducted commission records as a paged list, optionally filtered by
 * a date range. OnInit picks the skin file. AttachChildControls finds the skin's repeater, pager,
 * page counter, two calendars and query button, wires the events, and binds on first load. The
 * query button and pager page changes both end in BindDeduct. BindDeduct builds a query from the
 * pager index and the chosen dates, fetches one page of records, and writes the total back to the
 * pager and page counter.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Validator;
namespace Lanvoza.Business.Controls
{
	/// <summary>
	/// 提成明细
	/// </summary>
	public class DeductDetails : UserTemplatedWebControl
	{	
        private Repeater rptListItems;
        private ASPNET.WebControls.Pager pager;
        private CurrentPage currentPage;
        private Lanvoza.Web.Controls.Calendar calendarStart;
        private Lanvoza.Web.Controls.Calendar calendarEnd;
        private IButton btnQueryDeductDetails;

        #region OnInit
        protected override void OnInit( EventArgs e )
        {
            // With no skin name the default user-area skin is used, otherwise the configured one;
            // the name is set before base.OnInit runs so the base class sees it.
            if ( base.SkinName == null )
            {
                this.ExternalSkinFileName = "User/Skin-DeductDetails.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit( e );
        }
        #endregion

        #region AttachChildControls
        protected override void AttachChildControls()
        {
            this.rptListItems = (Repeater)this.FindControl("rptListItems");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.calendarStart = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarStart");
            this.calendarEnd = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarEnd");
            // ButtonManager.Create turns the found control into an IButton, whose Click is wired
            // just below.
            this.btnQueryDeductDetails = ButtonManager.Create(this.FindControl("btnQueryDeductDetails"));

            this.btnQueryDeductDetails.Click += new EventHandler(btnQueryDeductDetails_Click);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);

            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("MyBalanceDetails", "IDS_PageTitle"), HiContext.Current.Context);

           
            // On postback the list is rebound only through the button or pager handlers below.
            if ( !Page.IsPostBack )
            {
                this.BindDeduct();
            }
        }
        #endregion

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindDeduct();
        }

        private void btnQueryDeductDetails_Click( object sender, EventArgs e )
        {
            // A new search goes back to the first page, so an old page index is not carried into a
            // result that may have fewer pages.
            this.pager.PageIndex = 0;
            this.BindDeduct();
        }
        /// <summary>
        /// 列表绑定
        /// </summary>
        private void BindDeduct()
        {
            DeductRequestQuery query = new DeductRequestQuery();
            query.Page.PageIndex = this.pager.PageIndex;
            // Only records of type Deducted are listed.
            query.DeductType = DeductRequestType.Deducted;

            // Each bound is set only when its calendar has a date, so an empty calendar leaves
            // that side of the range open.
            if ( this.calendarStart.SelectedDate != null )
            {
                query.FromDate = this.calendarStart.SelectedDate;
            }
            if ( this.calendarEnd.SelectedDate != null )
            {
                query.ToDate = this.calendarEnd.SelectedDate;
            }

            RecordTable records = Member.GetTakePercentageRecords(HiContext.Current.User.UserId, query);
            this.rptListItems.DataSource = records.Items;
            this.rptListItems.DataBind();

            // TotalRecords must be set before CalculateTotalPages, which derives the page count
            // from it.
            pager.TotalRecords = currentPage.TotalRecords = records.TotalRecords;

            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
        }
	}
}
