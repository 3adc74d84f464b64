/*
 * Admin page that lists logged HiException records one page at a time and deletes them. A single
 * row is removed through the repeater's Delete command, and every checked row through the bulk
 * link button. Each page change and each delete ends in BindExceptionReport, which fetches the
 * pager's current page from HiException.GetExceptions and pushes the total count into both the
 * pager and the CurrentPage display. Each row's exception ID is read back from its lblExceptionId
 * label, so the skin's item template must render that label holding an integer.
 */
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Backstage.Controls
{
	[PrivilegeCheck(Resource.MallManage_ExceptionsReports), ParseChildren(true)]
	public class ExceptionsReports : AdminFramedTemplatedWebControl
	{
		private Repeater rptExceptionList;

		private LinkButton lkbtnDeleteCheck;

		private CurrentPage currentPage;

		private Pager pager;

		protected override void OnInit(EventArgs e)
		{
			if (base.SkinName == null)
			{
				base.ExternalSkinFileName = "Admin/Shop/Skin-ExceptionsReports.ascx";
			}
			else
			{
				base.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.rptExceptionList = (Repeater)this.FindControl("rptExceptionList");
			this.lkbtnDeleteCheck = (LinkButton)this.FindControl("lkbtnDeleteCheck");
			this.currentPage = (CurrentPage)this.FindControl("currentPage");
			this.pager = (Pager)this.FindControl("pager");
			this.rptExceptionList.ItemCommand += new RepeaterCommandEventHandler(this.rptExceptionList_ItemCommand);
			this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            this.pager.IndexChanged += new System.EventHandler(this.pager_IndexChanged);
			// Binding happens only on the first request. On postbacks, the pager or a delete
			// handler rebinds after it changes state.
			if (!base.Page.IsPostBack)
			{
				this.BindExceptionReport();
			}
			// This registration sits outside the IsPostBack check, so it runs on every request and
			// the checkbox column's client script is present after postbacks as well.
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}

        private void pager_IndexChanged(object sender, System.EventArgs e)
		{
			this.BindExceptionReport();
		}

		/// <summary>
		/// Collects the IDs of all checked rows into one list and deletes them in a single
		/// HiException.DeleteExceptions call, then rebinds the current page so deleted rows
		/// disappear.
		/// </summary>
		private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			IList<int> exceptionIds = new List<int>();
			foreach (Control control in this.rptExceptionList.Items)
			{
				RepeaterItem repeaterItem = (RepeaterItem)control;
				CheckBox checkBox = (CheckBox)repeaterItem.FindControl("checkboxCol");
				if (checkBox.Checked)
				{
					Label label = (Label)repeaterItem.FindControl("lblExceptionId");
					// If the label text is not an invariant-culture integer, int.Parse throws.
					exceptionIds.Add(int.Parse(label.Text, NumberFormatInfo.InvariantInfo));
				}
			}
			SiteSettings siteSettings = HiContext.Current.SiteSettings;
			HiException.DeleteExceptions(exceptionIds);
			this.BindExceptionReport();
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ExceptionsReports", "IDS_Message_DeleteException_Success"), true);
		}

		private void rptExceptionList_ItemCommand(object sender, RepeaterCommandEventArgs e)
		{
            // Command names other than Delete are ignored. The ID is read from the lblExceptionId
            // label in the row that raised the command.
            if (e.CommandName == "Delete")
			{
				int itemIndex = e.Item.ItemIndex;
				IList<int> exceptionIds = new List<int>();
				Label label = (Label)this.rptExceptionList.Items[itemIndex].FindControl("lblExceptionId");
                exceptionIds.Add(int.Parse(label.Text, NumberFormatInfo.InvariantInfo));
				SiteSettings siteSettings = HiContext.Current.SiteSettings;
				HiException.DeleteExceptions(exceptionIds);
				this.BindExceptionReport();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ExceptionsReports", "IDS_Message_DeleteException_Success"), true);
			}
		}

		/// <summary>
		/// PageSize comes from the site settings and PageIndex from the pager. IsCount is set, and
		/// the result's TotalRecords feeds both paging controls.
		/// </summary>
		private void BindExceptionReport()
		{
			Pagination pagination = new Pagination();
			RecordSet<int, HiException> exceptions = new RecordSet<int, HiException>();
			pagination.PageSize = HiContext.Current.SiteSettings.PageSize;
			pagination.PageIndex = this.pager.PageIndex;
			pagination.IsCount = true;
			exceptions = HiException.GetExceptions(pagination);
			this.rptExceptionList.DataSource = exceptions.Items;
			this.rptExceptionList.DataBind();
            // The pager receives the new total before CalculateTotalPages is called, so the page
            // count shown on CurrentPage is computed after that total is in place.
            this.pager.TotalRecords = this.currentPage.TotalRecords = exceptions.TotalRecords;
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
		}
	}
}
