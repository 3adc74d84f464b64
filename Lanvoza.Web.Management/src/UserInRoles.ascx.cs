/*
 * Manages the members of one role, whose GUID is given in the roleId query string. grdUserList
 * lists the current members, which can be removed one row at a time or by checkbox, and
 * grdSearChUserList lists managers found by managerSearch, which can be added by checkbox. Each
 * grid has its own pager, pager for the members and pager1 for the search results. Each change in
 * membership rebinds both grids, so the two lists always show the same state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using ASPNET.WebControls;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Lanvoza.Web.Management
{
	 [AdministerCheck(true), ParseChildren(true)]
	public class UserInRoles : AdminFramedTemplatedWebControl
	{
		private CustomGridView grdUserList;
        private GridView grdSearChUserList;
        private Pager pager;
        private Pager pager1;
        private IButton btnAddInRoles;
		private ManagerSearch managerSearch;
		private IButton lkbDelectCheck;
		private Literal lblRoleName;
        
		protected override void AttachChildControls()
		{
            this.grdUserList = (CustomGridView)this.FindControl("grdUserList");
            this.pager = (Pager)this.FindControl("pager");
            this.btnAddInRoles = ButtonManager.Create(this.FindControl("btnAddInRoles"));
            this.pager1 = (Pager)this.FindControl("pager1");
            this.managerSearch = (ManagerSearch)this.FindControl("managerSearch");
            this.grdSearChUserList = (GridView)this.FindControl("grdSearChUserList");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
			this.lblRoleName = (Literal)this.FindControl("lblRoleName");

            this.btnAddInRoles.Click += new System.EventHandler(this.btnAddInRoles_Click);
            this.managerSearch.ReSearch += new ManagerSearch.ReSearchEventHandler(this.managerSearch_ReSearch);
            this.grdUserList.RowDeleting += new GridViewDeleteEventHandler(this.grdUserList_RowDeleting);
            this.lkbDelectCheck.Click += new System.EventHandler(this.lkbDelectCheck_Click);
            this.pager.IndexChanged += new System.EventHandler(this.pager_IndexChanged);
            this.pager1.IndexChanged += new System.EventHandler(this.pager1_IndexChanged);
            this.grdUserList.ReBindData += new CustomGridView.ReBindDataEventHandler(grdUserList_ReBindData);
            // On the first request the lists are bound and the role name is shown only when roleId
            // matches the GUID pattern; the handlers below parse roleId with new Guid and do not
            // check this pattern.
            if (!this.Page.IsPostBack)
            {

                if (Regex.IsMatch(this.Page.Request.QueryString["roleId"].ToString(), "[A-Z0-9]{8}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{12}", RegexOptions.IgnoreCase))
                {
                    this.BindData();
                    this.SearChBindData();
                    Guid roleId = new Guid(this.Page.Request.QueryString["roleId"]);
                    Role role = Lanvoza.SystemServices.Roles.GetRole(roleId);
                    this.lblRoleName.Text = role.Name;
                }

            }
            //checkbox列的全选事件
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}

        private void grdUserList_ReBindData(object sender)
        {
            this.BindData();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void pager1_IndexChanged(object sender, EventArgs e)
        {
            this.SearChBindData();
        }

		/// <summary>
		/// The page size comes from the site settings and is copied to the pager, and the sort
		/// comes from the grid's own sort state. IsCount is set before the query, whose
		/// TotalRecords then feeds the pager.
		/// </summary>
		private void BindData()
		{
            Guid roleId = new Guid(this.Page.Request.QueryString["roleId"]);
            Pagination page = new Pagination();
            page.IsCount = true;

            page.PageIndex = this.pager.PageIndex;
            page.PageSize = this.pager.PageSize = HiContext.Current.SiteSettings.PageSize;
            //排序
            page.SortBy = this.grdUserList.SortOrderBy;
            page.SortOrder = this.grdUserList.SortOrder;


            DbQueryResult ugd = Lanvoza.SystemServices.Roles.UsersInRole(page, roleId, (UserAccountStatus)9999);
            this.grdUserList.DataSource = ugd.Data;
            this.grdUserList.DataBind();
            pager.TotalRecords = ugd.TotalRecords;
            //checkbox列的全选事件
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);

		}
        /// <summary>
        /// Unlike BindData, the page size comes from the search query and is copied to pager1.
        /// Results are always sorted by UserName ascending, and RoleId is passed so the search is
        /// made for this role.
        /// </summary>
        private void SearChBindData()
        {
           Guid roleId = new Guid(this.Page.Request.QueryString["roleId"]);
            ManagerQuery query = this.managerSearch.Item;

            pager1.PageSize = query.PageSize;
            query.PageIndex = pager1.PageIndex;
            query.SortOrder = "ASC";
            query.SortBy = "UserName";
            query.RoleId = roleId;
            DbQueryResult ugd = Users.GetUserInRolesManagers(query);
            this.grdSearChUserList.DataSource = ugd.Data;
            this.grdSearChUserList.DataBind();
            //绑定总数量 
            pager1.TotalRecords = ugd.TotalRecords;
            
        }

		/// <summary>
		/// The user id is read from the grid's DataKeys at the deleted row's index; the user is
		/// then removed by username and role name, not by ids.
		/// </summary>
		private void grdUserList_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			Guid newRoleId = new Guid(this.Page.Request.QueryString["roleId"]);
			Role role = Lanvoza.SystemServices.Roles.GetRole(newRoleId);
			int UserId = (int)this.grdUserList.DataKeys[e.RowIndex].Value;
			User user = Users.GetUser(UserId, false);
		
			Lanvoza.SystemServices.Roles.RemoveUserFromRole(user.Username, role.Name);
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("UserInRoles", "IDS_Message_RemoveUserToRole_Success"), true);
			this.BindData();
            this.SearChBindData();
		}

		/// <summary>
		/// Any exception from RemoveUserFromRole is not caught here and stops the loop, unlike in
		/// the add handler. The grids are rebound only when at least one user was removed.
		/// </summary>
		private void lkbDelectCheck_Click(object sender, EventArgs e)
		{
			Guid newRoleId = new Guid(this.Page.Request.QueryString["roleId"]);
			Role role = Lanvoza.SystemServices.Roles.GetRole(newRoleId);
			int count = 0;
			foreach (GridViewRow di in this.grdUserList.Rows)
			{
				CheckBox cb = (CheckBox)di.FindControl("checkboxCol");
				if (cb.Checked)
				{
                    int UserId = Convert.ToInt32(this.grdUserList.DataKeys[di.RowIndex].Value, CultureInfo.InvariantCulture);
					User user = Users.GetUser(UserId, false);
					Lanvoza.SystemServices.Roles.RemoveUserFromRole(user.Username, role.Name);
					count++;
				}
			}
			if (count > 0)
			{
				this.BindData();
                this.SearChBindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("UserInRoles", "IDS_Message_RemoveUserToRole_Success"), true);
			}
			else
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("UserInRoles", "IDS_ErrorMessage_CheckUser"), false, true);
			}
		}

		/// <summary>
		/// A new search always starts again from the first page of results.
		/// </summary>
		private void managerSearch_ReSearch(object sender, EventArgs e)
		{
            this.pager1.PageIndex = 0;
            this.SearChBindData();
		}

        /// <summary>
        /// i counts checked rows and j counts successful adds; an exception from AddUserToRole is
        /// swallowed, so one failure does not stop the rest. For example, 3 checked with 1 failing
        /// gives i = 3 and j = 2, and the success message shows 2.
        /// </summary>
        private void btnAddInRoles_Click(object sender, EventArgs e)
		{
			Guid roleId = new Guid(this.Page.Request.QueryString["roleId"]);
			Role role = Lanvoza.SystemServices.Roles.GetRole(roleId);

			//检查用户控件是否被选中
			CheckBox chkChoice;
			
			int UserId;
			int i = 0;//选中的用户数量
			int j = 0;//成功插入的用户数量
			foreach (GridViewRow row in this.grdSearChUserList.Rows)
			{
				chkChoice = (CheckBox)row.FindControl("chkChoise");
				if (chkChoice.Checked)
				{
					i++;
					UserId = (int)this.grdSearChUserList.DataKeys[row.RowIndex].Value;
					User User = Users.GetUser(UserId, false);
					try
					{
						Lanvoza.SystemServices.Roles.AddUserToRole(User.Username, role.Name);
						j++;
					}
					catch
					{
					}
				}
			}
			// With nothing checked, the method returns before rebinding, so both grids keep their
			// current rows.
			if (i == 0)
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("UserInRoles", "IDS_ErrorMessage_CheckUser_Null"), false, true);
				return;
			}
			if (j != 0)
			{
                this.ShowMsg(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("UserInRoles", "IDS_Message_AddUserInRoles_Success"), new object[]
				{
					j
				}), true);
			}
			else
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("UserInRoles", "IDS_ErrorMessage_NoValue"), false, true);
			}

			this.BindData();
            this.SearChBindData();
		}
	}
}
