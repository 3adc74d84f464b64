/*
 * Shows a searchable, paged grid of members, queried with ParentUserId set to 0. Each row has rank
 * and price-template dropdowns, checkboxes for bulk save and delete, and a command that opens a
 * popup to upgrade that member to an agent. AttachChildControls finds the skin's controls by ID,
 * wires their events and binds on the first request only. Every handler that changes data, search
 * or paging ends in BindData, which rebuilds the query from the search control, pager and grid
 * sort state. The upgrade popup depends on RowCommand having put the chosen user id in ViewState
 * on an earlier postback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using AjaxControlToolkit;
namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// ParseChildren(true) makes nested markup inside the control tag parse as properties rather
	/// than as child controls.
	/// </summary>
	[ParseChildren(true)]
	[PrivilegeCheck(Resource.ManageMembers)]
	public class ManageMembers : AdminFramedTemplatedWebControl
	{
        /// <summary>
        /// These fields are set only in AttachChildControls from the loaded skin, so they stay null
        /// until it has run.
        /// </summary>
        private MemberSearch memberSearch;
        private Pager pager;
        private CurrentPage currentPage;
        private CustomGridView grdMemberList;
        private IButton lkbDelectCheck;
        private IButton lkbtnSave;
        /// <summary>
        /// The popup is shown by the ToAgent row command, dropAgent supplies the agent rank, and
        /// btnToAgent confirms the upgrade.
        /// </summary>
        private ModalPopupExtender mpeMemberToAgent;
        private AgentialRankDropDownList dropAgent;
        private IButton btnToAgent;
		protected override void OnInit(EventArgs e)
		{
			// A null SkinName falls back to the default skin path; the skin name is chosen before
			// base.OnInit runs.
			if (SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Membership/Skin-ManageMembers.ascx";
			}
			else
			{
				this.ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}
		protected override void AttachChildControls()
		{
            // A control missing from the skin gives null here, and one of a different type throws
            // InvalidCastException at the cast.
            this.grdMemberList = (CustomGridView)this.FindControl("grdMemberList");
            this.memberSearch = (MemberSearch)this.FindControl("memberSearch");
            this.pager = (Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
            this.lkbtnSave = ButtonManager.Create(this.FindControl("lkbtnSave"));
            this.mpeMemberToAgent = (ModalPopupExtender)this.FindControl("mpeMemberToAgent");
            this.dropAgent = (AgentialRankDropDownList)this.FindControl("dropAgent");
            this.btnToAgent = ButtonManager.Create(this.FindControl("btnToAgent"));
            // The search, grid and pager events are wired only when those controls are found, but
            // the three buttons below are wired without a null check.
            if (this.memberSearch != null)
            {
                this.memberSearch.ReSearch += new MemberSearch.ReSearchEventHandler(this.memberSearch_ReSearch);
            }
            if (this.grdMemberList != null)
            {
                this.grdMemberList.RowDeleting += new GridViewDeleteEventHandler(this.grdMemberList_RowDeleting);
                this.grdMemberList.RowCommand += new GridViewCommandEventHandler(grdMemberList_RowCommand);
                this.grdMemberList.ReBindData += new CustomGridView.ReBindDataEventHandler(grdMemberList_ReBindData);
            }
            if (this.pager != null)
            {
                this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            }
			this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
			this.lkbtnSave.Click += new EventHandler(this.lkbtnSave_Click);
			this.btnToAgent.Click += new EventHandler(this.btnToAgent_Click);
			// The agent-rank list and the grid are bound only on the first request; on postbacks
			// the event handlers rebind as needed.
			if (!this.Page.IsPostBack)
			{
				this.dropAgent.DataBind();
				this.BindData();
			}
			CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}

        void grdMemberList_ReBindData(object sender)
        {
            this.BindData();
        }

        void grdMemberList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The user id is kept in ViewState because the popup's confirm button posts back
            // separately, and btnToAgent_Click reads it there; other command names are ignored.
            if (e.CommandName == "ToAgent")
            {
                mpeMemberToAgent.Show();
                ViewState["UserId"] = e.CommandArgument;
            }
        }

		/// <summary>
		/// Builds two maps keyed by each checked row's data key, one of rank values from column 5
		/// and one of price-template values from column 6, then saves both. For example, if rows 0
		/// and 2 are checked with ranks "3" and "1", ranks becomes {id0: 3, id2: 1} and dl is 2.
		/// The column indexes must match the skin and the ones BindData fills.
		/// </summary>
		private void lkbtnSave_Click(object sender, EventArgs e)
		{
			IDictionary ranks = new Dictionary<int, int>();
			IDictionary prices = new Dictionary<int, int>();
			CheckBox cBoxSelect;
			DropdownColumn rankDropDownCol = (DropdownColumn)grdMemberList.Columns[5];
			DropdownColumn priceDropDownCol = (DropdownColumn)grdMemberList.Columns[6];
			int dl = 0;
			int ww = 0;
			string[] values = rankDropDownCol.SelectedValues;
			string[] strArray2 = priceDropDownCol.SelectedValues;
			for (int i = 0; i < values.Length; i++)
			{
				cBoxSelect = (CheckBox)grdMemberList.Rows[i].FindControl("checkboxCol");
				if (cBoxSelect.Checked)
				{
					dl++;
					int key = (int)grdMemberList.DataKeys[i].Value;
					// A non-numeric rank value throws FormatException here, while an unparsable
					// price value becomes 0 through SafeInt.
					int num4 = int.Parse(values[i]);
					ranks.Add(key, num4);
					int num5 = Globals.SafeInt(strArray2[i], 0);
					prices.Add(key, num5);
				}
			}
			if (dl == 0)
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_ErrorMessage_Save_No_Check"), false, true);
				return;
			}
			ww = Member.UpdateMemberRanks(ranks);
			Member.UpdateMemberPriceTemplets(prices);
			// Success means the update count equals the number of checked rows; for example, 3
			// checked but 2 updated shows the failure message and skips the rebind. The
			// price-template result is not checked.
			if (ww == dl)
			{
				this.BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_Message_Save_Profile_Success"), true);
			}
			else
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_ErrorMessage_Save_Profile_Fail"), false);
			}
		}
		private void btnToAgent_Click(object sender, EventArgs e)
		{
			// Does nothing unless RowCommand stored a user id and a rank is selected; a user id
			// that fails to parse becomes 0.
			if (ViewState["UserId"] != null)
			{
                int? agentRank = dropAgent.SelectedValue;
                if (agentRank.HasValue)
                {
                    UserAgent member = new UserAgent();
                    member.UserId = Globals.SafeInt(ViewState["UserId"].ToString(), 0);
                    member.AgentRank = new int?(this.dropAgent.SelectedValue.Value);
                    if (MemberManager.UpgradeMemberToAgent(member))
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_MemberToAgent_Success"), true);
                        this.BindData();
                    }
                    else
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_MemberToAgent_Error"), false);
                    }
                }
			}
		}

		private void grdMemberList_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			int val = Users.DeleteUser((int)grdMemberList.DataKeys[e.RowIndex].Value);
			// Only a return value of 0 counts as success; any other value leaves the grid as it is
			// and shows the generic error.
			if (val != 0)
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_ErrorMessage_UnKnowError"), false);
			}
			else
			{
				this.BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_Message_Delete_Success"), true);
			}
		}

		/// <summary>
		/// Deletes each checked row's user one at a time and counts only the deletions that return
		/// 0. If none count, whether because nothing was checked or because every deletion failed,
		/// the no-selection message is shown and the grid is not rebound.
		/// </summary>
		private void lkbDelectCheck_Click(object sender, EventArgs e)
		{
			CheckBox cBoxSelect;
			int i = 0;
			foreach (GridViewRow gridViewRow in grdMemberList.Rows)
			{
				cBoxSelect = (CheckBox)gridViewRow.FindControl("checkboxCol");
				if (cBoxSelect.Checked)
				{
					// Convert.ToInt32 with the invariant culture accepts a data key of any
					// convertible type, unlike the direct (int) casts elsewhere in this class.
					int userId = Convert.ToInt32(grdMemberList.DataKeys[gridViewRow.RowIndex].Value, CultureInfo.InvariantCulture);
					User userByUserId = Users.GetUser(userId, false);
					if (Users.DeleteUser(userId) == 0)
					{
						i++;
					}
				}
			}
            if (i == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_ErrorMessage_No_Check"), false, true);
            }
            else
            {
                this.BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_Message_Delete_Success"), true);
            }
		}

		private void pager_IndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void memberSearch_ReSearch(object sender, System.EventArgs e)
		{
			// A new search returns to the first page, so a page index left over from the previous
			// results is not applied to the new, possibly shorter result set.
			pager.PageIndex = 0;
			this.BindData();
		}
		#region data

		/// <summary>
		/// Columns 5 and 6 get their rank and price-template lists before the grid binds, so each
		/// row's dropdowns have options to select. The page size flows from the search query into
		/// the pager, while the page index and sort flow from the pager and grid into the query.
		/// </summary>
		protected void BindData()
		{
			DropdownColumn dropDownCol = (DropdownColumn)grdMemberList.Columns[5];
			dropDownCol.DataSource = Member.GetMemberRanks();
			DropdownColumn column2 = (DropdownColumn)grdMemberList.Columns[6];
			column2.DataSource = SalesManager.GetPriceTemplets();
            MemberQuery member = memberSearch.Item; 
			this.pager.PageSize = member.PageSize;
            member.PageIndex = this.pager.PageIndex;
			member.SortBy = this.grdMemberList.SortOrderBy;
			member.SortOrder = this.grdMemberList.SortOrder;
            member.ParentUserId = 0;
            RecordSet<int,UserMember> members = Users.GetMembers( member );
            this.grdMemberList.DataSource = members.Items;
			this.grdMemberList.DataBind();
            // The chained assignment gives the pager and the page display the same total, and
            // CalculateTotalPages is called only after that total and the page size are set.
            this.pager.TotalRecords = this.currentPage.TotalRecords = members.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}
		#endregion
	}
}
