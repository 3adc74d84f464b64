/*
 * Admin page listing members who belong to agents, with search by agent name, user name and
 * account status, plus paging, sorting and single or bulk delete. The filters are plain controls
 * on this page, and BindData builds a new UserSearchQuery from them on every bind, with
 * IsAgentMemberSearch set. AttachChildControls wires the events and binds on first load;
 * searching, paging and grid rebinds all go through BindData. Deletes also remove the member's
 * account from each forum integration that has IsOff and IsUsing set.
 */
using ASPNET.WebControls;
using Lanvoza.API.Integration;
using Lanvoza.Customers.Components;
using Lanvoza.StoreManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    [PrivilegeCheck(Privilege.Members)]
    public class ManageMembersForAgent : AdminFramedTemplatedWebControl
    {
        private TextBox txtUserName;
        private TextBox txtAgentName;
        private AccountStatusDropDownList dropUserStateList;
        private PageSizeDropDownList dropPageSize;
        private IButton btnSearchButton;
        private CustomGridView grdMemberList;
        private Pager pager;
        private IButton lkbDelectCheck;

        protected override void AttachChildControls()
        {
            this.txtUserName = (TextBox) this.FindControl("txtUserName");
            this.txtAgentName = (TextBox) this.FindControl("txtAgentName");
            this.dropUserStateList = (AccountStatusDropDownList) this.FindControl("dropUserStateList");
            this.dropPageSize = (PageSizeDropDownList) this.FindControl("dropPageSize");
            this.btnSearchButton = ButtonManager.Create(this.FindControl("btnSearchButton"));
            this.grdMemberList = (CustomGridView) this.FindControl("grdMemberList");
            this.pager = (Pager) this.FindControl("pager");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
            this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
            this.grdMemberList.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdMemberList_ReBindData);
            this.grdMemberList.RowDeleting += new GridViewDeleteEventHandler(this.grdMemberList_RowDeleting);
            this.btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            if (!this.Page.IsPostBack)
            {
                if (this.dropUserStateList != null)
                {
                    this.dropUserStateList.DataBind();
                }
                // An AgentName query-string value prefills the agent filter on first load, so a
                // link can open the list already filtered to one agent.
                if (!string.IsNullOrEmpty(this.Page.Request.QueryString["AgentName"]))
                {
                    this.txtAgentName.Text = this.Page.Request.QueryString["AgentName"];
                }
                this.BindData();
            }
        }

        /// <summary>
        /// The rank column at index 6 here lists agent member ranks, set before DataBind so each
        /// row's dropdown gets them.
        /// </summary>
        protected void BindData()
        {
            DropdownColumn column = (DropdownColumn) this.grdMemberList.Columns[6];
            column.DataSource = MemberManager.GetAgentMemberRanks();
            UserSearchQuery query = new UserSearchQuery();
            // The filters are read fresh from the boxes on every bind, so paging or a grid rebind
            // uses whatever text is currently typed, even if Search was not clicked.
            query.AgentName = Globals.HtmlEncode(this.txtAgentName.Text);
            query.UserName = Globals.HtmlEncode(this.txtUserName.Text);
            query.Status = this.dropUserStateList.SelectedValue;
            // One chained assignment sets both the pager's and the query's page size from the size
            // dropdown.
            query.PageSize = this.pager.PageSize = this.dropPageSize.SelectedValue;
            query.PageIndex = this.pager.PageIndex;
            query.SortBy = this.grdMemberList.SortOrderBy;
            query.SortOrder = this.grdMemberList.SortOrder;
            query.IsAgentMemberSearch = true;
            DbQueryResult members = MemberManager.GetMembers(query);
            this.grdMemberList.DataSource = members.Data;
            this.grdMemberList.DataBind();
            this.pager.TotalRecords = members.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            // Back to page 0 so the new filter's results start at the first page.
            this.pager.PageIndex = 0;
            this.BindData();
        }

        private void grdMemberList_ReBindData(object sender)
        {
            this.BindData();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void grdMemberList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            Lanvoza.SystemServices.Roles.CheckPrivilege(Privilege.DeleteMembers);
            // The member is loaded before the delete so its username is still available for the
            // forum cleanup.
            User user = Users.GetUser((int) this.grdMemberList.DataKeys[e.RowIndex].Value, false);
            // DeleteUser returns 0 on success; any other result shows the generic error and skips
            // the forum cleanup.
            int deleteResult = Users.DeleteUser((int) this.grdMemberList.DataKeys[e.RowIndex].Value);
            if (deleteResult != 0)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_ErrorMessage_UnKnowError"), false);
            }
            else
            {
                // Each integration with IsOff and IsUsing set has the member's forum account found
                // by username and deleted when its ID is above 0.
                IList<IntegrationForumInfo> list = StoreManager.GetIntegrationForum();
                foreach (IntegrationForumInfo info in list)
                {
                    if (info.IsOff && info.IsUsing)
                    {
                        int userID = IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[info.ApplicationName], info.IntegrationForumXML).GetUserID(user.Username);
                        if (userID > 0)
                        {
                            IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[info.ApplicationName], info.IntegrationForumXML).DeleteUser(userID);
                        }
                    }
                }
                this.BindData();
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_Message_Delete_Success"), true);
            }
        }

        /// <summary>
        /// Deletes each checked row's member, loading the user first so the username is there for
        /// the forum cleanup. Only successful deletes are counted; with none, the no-selection
        /// message shows and the grid is not rebound.
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            Lanvoza.SystemServices.Roles.CheckPrivilege(Privilege.DeleteMembers);
            int deletedCount = 0;
            foreach (GridViewRow row in this.grdMemberList.Rows)
            {
                if (((CheckBox) row.FindControl("checkboxCol")).Checked)
                {
                    int memberId = Convert.ToInt32(this.grdMemberList.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    User user = Users.GetUser(memberId, false);
                    if (Users.DeleteUser(memberId) == 0)
                    {
                        IList<IntegrationForumInfo> list = StoreManager.GetIntegrationForum();
                        foreach (IntegrationForumInfo info in list)
                        {
                            if (info.IsOff && info.IsUsing)
                            {
                                int userID = IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[info.ApplicationName], info.IntegrationForumXML).GetUserID(user.Username);
                                if (userID > 0)
                                {
                                    IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[info.ApplicationName], info.IntegrationForumXML).DeleteUser(userID);
                                }
                            }
                        }
                        deletedCount++;
                    }
                }
            }
            if (deletedCount == 0)
            {
                this.ShowMsg("请先选择要删除的代理商下属会员", false, true);
            }
            else
            {
                this.BindData();
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_Message_Delete_Success"), true);
            }
        }
    }
}
