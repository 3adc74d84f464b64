/*
 * Manages administrator accounts: a paged, sortable grid driven by a ManagerSearch control, single
 * and batch deletion, and a modal popup for adding or removing a user's roles. BindData takes the
 * query from managerSearch.Item, adds the pager index and the grid's sort state, loads the result
 * through MemberManager.GetManagers, and updates the pager and the current-page display. For role
 * editing, a row command writes the chosen user name into lblCurrentUserNameText. listUserPurView
 * and both role buttons then read that label, which makes it the shared state linking them across
 * postbacks. A non-administrator gets AccessDeniedException in AttachChildControls before any
 * handler is wired.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using System.Globalization;
using AjaxControlToolkit;

using Lanvoza.Web.Controls;

namespace Lanvoza.Backstage.Controls
{
	[System.Web.UI.ParseChildren(true), PrivilegeCheck(Resource.Supper_Management)]
	public class Managers : AdminFramedTemplatedWebControl
	{
		private ManagerSearch managerSearch;
		private Lanvoza.Web.Controls.CustomGridView grdManager;
		private ASPNET.WebControls.Pager pager;
		private Lanvoza.Web.Controls.CurrentPage currentPage;
		private System.Web.UI.WebControls.Label lblCurrentUserNameText;
		private System.Web.UI.WebControls.ListBox lstaddedRoles;
		private System.Web.UI.WebControls.ListBox lstpendingRoles;
		private Lanvoza.Web.Controls.IButton lkbDelectCheck;
		private AjaxControlToolkit.ModalPopupExtender mpeEditUserPurviewExtender;
		private Lanvoza.Web.Controls.IButton btnAddPurview;
		private Lanvoza.Web.Controls.IButton btnRemovePurview;    

		public Managers()
		{
		}

		protected override void OnInit(System.EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Shop/Skin-Managers.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
            // The two role buttons are optional in the skin, which is why they are null-checked
            // before wiring and before changing visibility.
            btnAddPurview = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnAddPurview"));
            btnRemovePurview = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnRemovePurview"));
			this.managerSearch = (ManagerSearch)this.FindControl("managerSearch");
			this.grdManager = (Lanvoza.Web.Controls.CustomGridView)this.FindControl("grdManager");
			this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
			this.currentPage = (Lanvoza.Web.Controls.CurrentPage)this.FindControl("currentPage");
			this.lblCurrentUserNameText = (System.Web.UI.WebControls.Label)this.FindControl("lblCurrentUserNameText");
			this.lstaddedRoles = (System.Web.UI.WebControls.ListBox)this.FindControl("lstAddUserTable");
			this.lstpendingRoles = (System.Web.UI.WebControls.ListBox)this.FindControl("lstUserTable");
			this.mpeEditUserPurviewExtender = (AjaxControlToolkit.ModalPopupExtender)this.FindControl("mpeEditUserPurviewExtender");
			this.lkbDelectCheck = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("lkbDelectCheck"));
			// The check runs after the lookups but before any event wiring, so a denied user
			// triggers no handler.
			if (!HiContext.Current.User.IsAdministrator)
			{
				throw new AccessDeniedException();
			}
			this.grdManager.ReBindData += new Lanvoza.Web.Controls.CustomGridView.ReBindDataEventHandler(this.grdManager_ReBindData);
			this.lkbDelectCheck.Click += new System.EventHandler(this.lkbDelectCheck_Click);
			this.grdManager.RowDeleting += new System.Web.UI.WebControls.GridViewDeleteEventHandler(this.grdManager_RowDeleting);
			this.pager.IndexChanged += new System.EventHandler(this.pager_IndexChanged);
			this.grdManager.RowCommand += new System.Web.UI.WebControls.GridViewCommandEventHandler(this.grdManager_RowCommand);
			this.managerSearch.ReSearch += new ManagerSearch.ReSearchEventHandler(this.managerSearch_ReSearch);
            if (btnAddPurview != null)
            {
                this.btnAddPurview.Click += new System.EventHandler(this.btnAddPurview_Click);
            }
            if (btnRemovePurview != null)
            {
                this.btnRemovePurview.Click += new System.EventHandler(this.btnRemovePurview_Click);
            }

			if (!this.Page.IsPostBack)
			{
				this.BindData();
			}
			Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}

		private void grdManager_ReBindData(object sender)
		{
			this.BindData();
		}

		private void grdManager_RowDeleting(object sender, System.Web.UI.WebControls.GridViewDeleteEventArgs e)
		{
			// The data key is unboxed as int, so it must be a boxed int. The user is loaded before
			// the self-check, but only the ID is compared.
			int userId = (int)this.grdManager.DataKeys[e.RowIndex].Value;
			User user = Users.GetUser(userId, false);
			// An administrator cannot delete the account they are signed in with.
			if (HiContext.Current.User.UserId == userId)
			{
				this.ShowMsg(HttpContext.GetGlobalResourceObject("Managers", "IDS_ErrorMessage_CurrentUserIsLogen") as string, false, true);
				return;
			}
			int deleteResult = Users.DeleteUser(user.UserId);
			// DeleteUser returns 0 on success; any other value is treated as failure and leaves
			// the grid unrebound.
			if (deleteResult != 0)
			{
				this.ShowMsg(HttpContext.GetGlobalResourceObject("Managers", "IDS_ErrorMessage_Error") as string, false);
				return;
			}
			this.BindData();
			this.ShowMsg(HttpContext.GetGlobalResourceObject("Managers", "IDS_Message_Delete_Succes") as string, true);
		}

		private void lkbDelectCheck_Click(object sender, System.EventArgs e)
		{
			int deletedCount = 0;
			string msg = string.Empty;
			int i = 0;
			CheckBox checkBox;
			int userId;
			User user;
			// Each checked row is deleted unless it is the current user or an anonymous user
			// hidden from the member list; only deletes returning 0 are counted.
			for (; i < this.grdManager.Rows.Count; i++)
			{
				checkBox = (CheckBox)this.grdManager.Rows[i].FindControl("checkboxCol");
				if (checkBox.Checked)
				{
					userId = Convert.ToInt32(this.grdManager.DataKeys[this.grdManager.Rows[i].RowIndex].Value, CultureInfo.InvariantCulture);
					user = Users.GetUser(userId, false);
					if (!user.IsAnonymous || user.EnableDisplayInMemberList)
					{
						if (!(HiContext.Current.User.UserId == userId))
						{
							if (Users.DeleteUser(userId) == 0)
							{
								deletedCount++;
							}
						}
					}
				}
			}
			// A zero count shows the "none checked" message even when rows were checked but all
			// were skipped or failed. For example, with 2 rows checked, where one is the current
			// user and the other deletes, the count is 1 and this branch is not taken.
			if (deletedCount == 0)
			{
				this.ShowMsg(HttpContext.GetGlobalResourceObject("Managers", "IDS_ErrorMessage_No_Check") as string, false, true);
				return;
			}
			this.BindData();
			msg = string.Format(CultureInfo.InvariantCulture, HttpContext.GetGlobalResourceObject("Managers", "IDS_ErrorMessage_Delete_Number") as string, new object[]
			{
				deletedCount
			});
			this.ShowMsg(msg, true);
		}

		private void pager_IndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void btnRemovePurview_Click(object sender, System.EventArgs e)
		{
			string text = this.lblCurrentUserNameText.Text;
			// SelectedIndex -1 means no role is selected. List values are role IDs written by
			// listUserPurView and parsed back with new Guid. The role name then drives the Roles
			// call, and both lists are refreshed afterwards.
			if (this.lstaddedRoles.SelectedIndex != -1)
			{
				Role role = Lanvoza.SystemServices.Roles.GetRole(new Guid(this.lstaddedRoles.SelectedValue));
				Lanvoza.SystemServices.Roles.RemoveUserFromRole(text, role.Name);
				this.listUserPurView();
			}
		}

		private void btnAddPurview_Click(object sender, System.EventArgs e)
		{
			string text = this.lblCurrentUserNameText.Text;
			if (this.lstpendingRoles.SelectedIndex != -1)
			{
				Role role = Lanvoza.SystemServices.Roles.GetRole(new Guid(this.lstpendingRoles.SelectedValue));
				Lanvoza.SystemServices.Roles.AddUserToRole(text, role.Name);
				this.listUserPurView();
			}
		}

		private void grdManager_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
		{
			// Sort commands are left to the grid. Any other command source must sit inside a
			// GridViewRow, because its NamingContainer is cast to one to find the row.
			if (e.CommandName != "Sort")
			{
				int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
				if (e.CommandName == "lkbtnUserGroupSettings")
				{
					Label label = (Label)this.grdManager.Rows[rowIndex].FindControl("lblUserName");
					int userId = Convert.ToInt32(this.grdManager.DataKeys[rowIndex].Value, CultureInfo.InvariantCulture);
					User user = Users.GetUser(userId, false);
					if (this.lblCurrentUserNameText != null)
					{
						// The name is copied into the label before listUserPurView, because that
						// method reads the label to pick the user.
						this.lblCurrentUserNameText.Text = label.Text;
					}
					this.listUserPurView();
					// For anonymous, hidden or administrator accounts the role lists are still
					// filled, but the popup is not opened and the add and remove buttons are
					// hidden.
					if (user.IsAnonymous || !user.EnableDisplayInMemberList || user.IsAdministrator)
					{
						this.ShowMsg(HttpContext.GetGlobalResourceObject("Managers", "IDS_ErrorMessage_GlogalAdmin_NoGroup") as string, false);
						if (this.btnAddPurview != null) this.btnAddPurview.Visible = false;
						if (this.btnRemovePurview != null) this.btnRemovePurview.Visible = false;
						return;
					}
					this.mpeEditUserPurviewExtender.Show();
					if (this.btnAddPurview != null) this.btnAddPurview.Visible = true;
					if (this.btnRemovePurview != null) this.btnRemovePurview.Visible = true;
				}
			}
		}

		private void managerSearch_ReSearch(object sender, System.EventArgs e)
		{
			// A new search restarts paging at the first page.
			this.pager.PageIndex = 0;
			this.BindData();
		}

		private void BindData()
		{
			Lanvoza.Common.ManagerQuery managerQuery = this.managerSearch.Item;
			// The page size chosen in the search bar is copied to the pager, so the pager and the
			// query use the same page size.
			this.pager.PageSize = managerQuery.PageSize;
			managerQuery.PageIndex = this.pager.PageIndex;
			managerQuery.SortBy = this.grdManager.SortOrderBy;
			managerQuery.SortOrder = this.grdManager.SortOrder;
			RecordSet<int, User> managers = MemberManager.GetManagers(managerQuery);
			this.grdManager.DataSource = managers.Items;
			this.grdManager.DataBind();
			this.pager.TotalRecords = (this.currentPage.TotalRecords = managers.TotalRecords);
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
			Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}

		private void listUserPurView()
		{
			// Both lists are cleared first, so repeated calls after an add or a remove do not
			// duplicate entries.
			this.lstaddedRoles.Items.Clear();
			this.lstpendingRoles.Items.Clear();
			string text = this.lblCurrentUserNameText.Text;
			ArrayList rolesWithOutUser = Lanvoza.SystemServices.Roles.GetRolesWithOutUser(text);
			foreach (Role role in rolesWithOutUser)
			{
				// SystemAdministrator is never offered for adding.
				if (role.Name != "SystemAdministrator")
				{
					this.lstpendingRoles.Items.Add(new System.Web.UI.WebControls.ListItem(role.Name, role.RoleID.ToString()));
				}
			}
			ArrayList userRoles = Lanvoza.SystemServices.Roles.GetUserRoles(text);
			foreach (Role userRole in userRoles)
			{
				// These four built-in roles are never listed as removable, so the popup cannot
				// take a user out of them.
				if (userRole.Name != "Everyone" && userRole.Name != "Registered Users" && userRole.Name != "Manager" && userRole.Name != "SystemAdministrator")
				{
					this.lstaddedRoles.Items.Add(new System.Web.UI.WebControls.ListItem(userRole.Name, userRole.RoleID.ToString()));
				}
			}
		}
	}
}
