/*
 * Administrator list page that shows managers in a paged, sortable grid filtered by the embedded
 * ManagerSearch, and deletes single or checked managers. BindData is the only place that calls
 * Users.GetManagers. It combines the search filter, the pager's page index and the grid's sort
 * settings, and it runs after a search, a page change, a rebind request or a deletion. Each
 * successful deletion also removes the same username from every integrated forum marked as both
 * off and in use. Neither delete path removes the logged-in user.
 */
using System;
using ASPNET.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.StoreManagement.Components;
using Lanvoza.API.Integration;
using System.Collections.Generic;
using Lanvoza.Web.Controls;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 管理员管理
    /// </summary>
    [ParseChildren(true), AdministerCheck(true)]
    public class Managers : AdminFramedTemplatedWebControl
    {
        private ManagerSearch managerSearch;
        private RoleDropDownList dropRolesList;
        private CustomGridView grdManager;
        private Pager pager;
        private IButton lkbDelectCheck;
        /// <summary>
        /// The role preselected from the roleId query string; it stays Guid.Empty when the
        /// parameter is absent.
        /// </summary>
        private Guid roleId;
        protected override void AttachChildControls()
        {
            if (Page.Request.QueryString["roleId"] != null)
            {
                // If the value is not a valid Guid, this constructor throws.
                roleId = new Guid(Page.Request.QueryString["roleId"]);
            }

            this.managerSearch = (ManagerSearch)this.FindControl("managerSearch");
            // This role drop-down is the one inside the search control, so setting it here also
            // sets the filter that Item reads.
            this.dropRolesList = (RoleDropDownList)this.managerSearch.FindControl("dropRolesList");
            this.grdManager = (CustomGridView)this.FindControl("grdManager");
            this.pager = (Pager)this.FindControl("pager");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));

            this.grdManager.ReBindData += new CustomGridView.ReBindDataEventHandler(grdManager_ReBindData);
            this.lkbDelectCheck.Click += new EventHandler(lkbDelectCheck_Click);
            this.grdManager.RowDeleting += new GridViewDeleteEventHandler(grdManager_RowDeleting);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            this.managerSearch.ReSearch += new Lanvoza.Web.Management.ManagerSearch.ReSearchEventHandler(managerSearch_ReSearch);

            // The role from the query string is applied before the first BindData, so the initial
            // list is already filtered by it.
            if (!Page.IsPostBack)
            {
                this.dropRolesList.SelectedValue = roleId;
                BindData();
            }

            // The client script for the check-box column is registered on every request, including
            // postbacks.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        private void grdManager_ReBindData(object sender)
        {
            BindData();
        }

        private void grdManager_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The grid's data key holds the user id. The user is loaded before the self-check
            // because the username is needed afterwards for the forum cleanup.
            int userid = (int)grdManager.DataKeys[e.RowIndex].Value;
            User user = Users.GetUser(userid, false);//获取删除对象
            //检查该用户是否是当前用户
            if (HiContext.Current.User.UserId == userid)
            {
                ShowMsg((string)System.Web.HttpContext.GetGlobalResourceObject("Managers", "IDS_ErrorMessage_CurrentUserIsLogen"), false, true);
                return;
            }
            //执行删除			
            int deletestatus = Users.DeleteUser(user.UserId);
            // A non-zero status from DeleteUser means the deletion did not complete, so the forums
            // are not touched.
            if (deletestatus != 0)
            {
                ShowMsg((string)System.Web.HttpContext.GetGlobalResourceObject("Managers", "IDS_ErrorMessage_Error"), false);
                return;
            }
            IList<IntegrationForumInfo> ifi = StoreManager.GetIntegrationForum();
            foreach (IntegrationForumInfo forum in ifi)
            {
                // Only integrations with both IsOff and IsUsing set are updated. A forum user id
                // of zero or less means the name has no account in that forum.
                if (forum.IsOff && forum.IsUsing)
                {
                    int uid = IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[forum.ApplicationName], forum.IntegrationForumXML).GetUserID(user.Username);
                    if (uid > 0)
                    {
                        IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[forum.ApplicationName], forum.IntegrationForumXML).DeleteUser(uid);

                    }
                }
            }
            BindData();
            ShowMsg((string)System.Web.HttpContext.GetGlobalResourceObject("Managers", "IDS_Message_Delete_Succes"), true);

        }
        /// <summary>
        /// 删除选中的会员
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            CheckBox chk;
            int num = 0;
            string strDel = string.Empty;
            foreach (GridViewRow row in this.grdManager.Rows)
            {
                chk = (CheckBox)row.FindControl("checkboxCol");
                if (chk.Checked)
                {
                    int userId = Convert.ToInt32(this.grdManager.DataKeys[row.RowIndex].Value, System.Globalization.CultureInfo.InvariantCulture);
                    User user = Users.GetUser(userId, false);
                    // Anonymous users who are not shown in the member list are skipped and not
                    // counted.
                    if (user.IsAnonymous && !user.EnableDisplayInMemberList)
                        continue;
                    // The current user is skipped silently, and forum accounts are removed only
                    // when the local delete returns 0, so num counts only these successes.
                    if (HiContext.Current.User.UserId != userId && Users.DeleteUser(userId) == 0)
                    {
                        IList<IntegrationForumInfo> ifi = StoreManager.GetIntegrationForum();
                        foreach (IntegrationForumInfo forum in ifi)
                        {
                            if (forum.IsOff && forum.IsUsing)
                            {
                                int uid = IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[forum.ApplicationName], forum.IntegrationForumXML).GetUserID(user.Username);
                                if (uid > 0)
                                {
                                    IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[forum.ApplicationName], forum.IntegrationForumXML).DeleteUser(uid);

                                }
                            }
                        }
                        num++;
                    }

                }
            }
            // If rows were checked but every one was skipped or failed, num is still 0 and the
            // no-selection message is shown.
            if (num == 0)
            {
                ShowMsg((string)System.Web.HttpContext.GetGlobalResourceObject("Managers", "IDS_ErrorMessage_No_Check"), false, true);
                return;
            }
            else
            {
                BindData();
                // The resource string is a format pattern that receives the count; for example,
                // three deletions insert 3.
                strDel = string.Format(CultureInfo.InvariantCulture, (string)System.Web.HttpContext.GetGlobalResourceObject("Managers", "IDS_ErrorMessage_Delete_Number"), num);
                ShowMsg(strDel, true);
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

        private void managerSearch_ReSearch(object sender, EventArgs e)
        {
            // A new filter restarts at the first page, because the old page index may be beyond
            // the page count of the new result.
            this.pager.PageIndex = 0;
            BindData();
        }
        private void BindData()
        {
            ManagerQuery query = this.managerSearch.Item;
            // The page size comes from the search control and is copied to the pager, so both use
            // the same value.
            this.pager.PageSize = query.PageSize;
            query.PageIndex = this.pager.PageIndex;
            query.SortBy = this.grdManager.SortOrderBy;
            query.SortOrder = this.grdManager.SortOrder;
            DbQueryResult result = Users.GetManagers(query);
            this.grdManager.DataSource = result.Data;
            this.grdManager.DataBind();
            this.pager.TotalRecords = result.TotalRecords;
            // Rebinding the grid recreates its rows, so the check-box script is registered again.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }
    }
}
