/*
 * Shows agents in a paged, sortable grid with a search box, where checked rows can be deleted or
 * have their agent rank and price template changed. BindData is the one path that fills the grid:
 * it loads the options for the two dropdown columns, builds the query from the search control,
 * pager and grid sort, then copies the totals to the pager and page display. A new search goes
 * back to the first page; pager changes and the grid's ReBindData event simply rebind. Saves and
 * deletes rebind after they succeed.
 */
namespace Lanvoza.Backstage.Controls
{
	using Lanvoza.Common;
	using Lanvoza.Web.Controls;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;
	using Microsoft.Practices.EnterpriseLibrary.Validation;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true), PrivilegeCheck(Resource.AgentDistributors)]
	public class ManageAgents : AdminFramedTemplatedWebControl
	{
		/// <summary>
		/// 初始化组件
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			if (base.SkinName == null)
			{
				base.ExternalSkinFileName = "Admin/Membership/Skin-ManageAgents.ascx";
			}
			else
			{
				base.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		/// <summary>
		/// 加载子控件
		/// </summary>
		protected override void AttachChildControls()
		{
			this.grdAgentList = (CustomGridView) this.FindControl("grdAgentList");
			this.agentSearch = (AgentSearch) this.FindControl("agentSearch");
			this.pager = (Pager) this.FindControl("pager");
			this.currentPage = (CurrentPage) this.FindControl("currentPage");
			this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
			this.lkbtnSave = ButtonManager.Create(this.FindControl("lkbtnSave"));
			// Only the search, grid and pager subscriptions are guarded against being absent from
			// the skin.
			if (this.agentSearch != null)
			{
				this.agentSearch.ReSearch += new AgentSearch.ReSearchEventHandler(this.agentSearch_ReSearch);
			}
			if (this.grdAgentList != null)
			{
				((GridView) this.grdAgentList).RowDeleting += new GridViewDeleteEventHandler(this.grdAgentList_RowDeleting);
				this.grdAgentList.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdAgentList_ReBindData);
			}
			if (this.pager != null)
			{
				this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			}

			this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
			this.lkbtnSave.Click += new EventHandler(this.lkbtnSave_Click);
			if (!base.Page.IsPostBack)
			{
				this.BindData();
			}
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}

		private void grdAgentList_ReBindData(object sender)
		{
			this.BindData();
		}

		private void lkbtnSave_Click(object sender, EventArgs e)
		{
			IDictionary dictionary = new Dictionary<int, int>();
			IDictionary dictionary2 = new Dictionary<int, int>();
			CheckBox chk;
			// Columns 5 and 6 are taken by position as the rank and price-template dropdowns, so
			// reordering the grid's columns breaks these casts.
			DropdownColumn column = (DropdownColumn) this.grdAgentList.Columns[5];
			DropdownColumn column2 = (DropdownColumn) this.grdAgentList.Columns[6];
			int num = 0;
			int num2 = 0;
			string[] selectedValues = column.SelectedValues;
			string[] strArray2 = column2.SelectedValues;
			// Index i is used for the row, its data key and both dropdown values, which assumes
			// each SelectedValues array holds one entry per row in row order. The rank value goes
			// through int.Parse, which throws on non-numeric text, while the template value falls
			// back to 0.
			for (int i = 0; i < selectedValues.Length; i++)
			{
				chk = (CheckBox) this.grdAgentList.Rows[i].FindControl("checkboxCol");
				if (chk.Checked)
				{
					num++;
					int key = (int) this.grdAgentList.DataKeys[i].Value;
					int num4 = int.Parse(selectedValues[i]);
					dictionary.Add(key, num4);
					int num5 = Globals.SafeInt(strArray2[i], 0);
					dictionary2.Add(key, num5);
				}
			}
			if (num == 0)
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageAgents", "IDS_ErrorMessage_Save_No_Check"), false, true);
			}
			else
			{
				// Success requires the returned update count to equal the number of checked rows;
				// e.g. 3 checked but 2 updated shows the failure message. Price templates are
				// updated without checking a result.
				num2 = MemberManager.UpdateAgentialRanks(dictionary);
				Member.UpdateAgentPriceTemplets(dictionary2);
				if (num2 == num)
				{
					this.BindData();
					this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageAgents", "IDS_Message_Save_Profile_Success"), true);
				}
				else
				{
					this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageAgents", "IDS_ErrorMessage_Save_Profile_Fail"), false);
				}
			}
		}

		private void grdAgentList_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			// A return of 0 from DeleteUser is treated as success; any other value shows the
			// unknown-error message.
			int statu = Users.DeleteUser((int)this.grdAgentList.DataKeys[e.RowIndex].Value);
			if (statu == 0)
			{
				this.BindData();
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageAgents", "IDS_Message_Delete_Success"), true);
			}
			else
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageAgents", "IDS_ErrorMessage_UnKnowError"), false);
			}
		}

		private void lkbDelectCheck_Click(object sender, EventArgs e)
		{
			// The count includes only deletes that returned 0. When it stays 0, the no-selection
			// message is shown.
			int num = 0;
			foreach (GridViewRow row in this.grdAgentList.Rows)
			{
				CheckBox chk = (CheckBox) row.FindControl("checkboxCol");
				if (chk.Checked)
				{
					int uid = Convert.ToInt32(this.grdAgentList.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
					if (Users.DeleteUser(uid) == 0)
					{
						num++;
					}
				}
			}
			if (num == 0)
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageAgents", "IDS_ErrorMessage_No_Check"), false, true);
			}
			else
			{
				this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("ManageAgents", "IDS_Message_Delete_Number"), new object[] { num }), true);
				this.BindData();
			}
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.BindData();
		}

		private void agentSearch_ReSearch(object sender, EventArgs e)
		{
			// A new search starts again from the first page before rebinding.
			this.pager.PageIndex = 0;
			this.BindData();
		}

		protected void BindData()
		{
			// Dropdown options are reloaded on every bind so the rank and template columns always
			// have a data source.
			DropdownColumn column = (DropdownColumn) this.grdAgentList.Columns[5];
			column.DataSource = MemberManager.GetAgentialRanks();
			DropdownColumn column2 = (DropdownColumn) this.grdAgentList.Columns[6];
			column2.DataSource = SalesManager.GetPriceTemplets();
			// The page size comes from the search settings and is pushed to the pager. The page
			// index and sort order come from the pager and grid.
			AgentQuery item = this.agentSearch.Item;
			this.pager.PageSize = item.PageSize;
			item.PageIndex = this.pager.PageIndex;
			item.SortBy = this.grdAgentList.SortOrderBy;
			item.SortOrder = this.grdAgentList.SortOrder;
			RecordSet<int, UserAgent> agents = Users.GetAgents(item);
			this.grdAgentList.DataSource = agents.Items;
			this.grdAgentList.DataBind();
			// One total feeds both the pager and the page display, and the page count is then
			// worked out from the pager's size and total.
			this.pager.TotalRecords = this.currentPage.TotalRecords = agents.TotalRecords;
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}

		private AgentSearch agentSearch;

		private Pager pager;

		private CurrentPage currentPage;

		private CustomGridView grdAgentList;

		private IButton lkbDelectCheck;

		private IButton lkbtnSave;
	}
}
