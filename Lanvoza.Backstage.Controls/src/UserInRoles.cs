/*
 * An admin page control for one role, identified by the roleId query value. It shows the role's
 * members in a paged, sortable grid and a second paged grid of search results. Checked search rows
 * are added to the role. Members can be removed by deleting a row or by removing the checked rows.
 * After any change in membership, BindData and SearChBindData both run so the two grids and their
 * page counters stay in step. AttachChildControls must run first, because it finds the skin's
 * controls and wires every handler that the other methods depend on.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true), AdministerCheck(true)]
    public class UserInRoles : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Member grid; its DataKeys hold each member's user id, and the code reads them as int.
        /// </summary>
        private Lanvoza.Web.Controls.CustomGridView grdUserList;
        private Lanvoza.Web.Controls.IButton btnAddInRoles;
        private Lanvoza.Web.Controls.IButton lkbDelectCheck;
        /// <summary>
        /// pager and currentPage page the member grid; pager1 and currentPage1 page the search
        /// grid.
        /// </summary>
        private ASPNET.WebControls.Pager pager;
        private ASPNET.WebControls.Pager pager1;
        private System.Web.UI.WebControls.GridView grdSearChUserList;
        private Literal lblRoleName;
        private ManagerSearch managerSearch;
        private CurrentPage currentPage;
        private CurrentPage currentPage1;

        /// <summary>
        /// Adds each checked search result to the role. checkedCount counts checked rows and
        /// addedCount counts successful adds. An exception from AddUserToRole leaves that user out
        /// of addedCount, and the loop goes on to the next row.
        /// </summary>
        private void AddInRoles()
        {
            // The roleId query value must be present and GUID-shaped here, because the Guid
            // constructor throws on anything else.
            Guid roleId = new Guid(base.Page.Request.QueryString["roleId"].ToString());
            Role role = Lanvoza.SystemServices.Roles.GetRole(roleId);
            int checkedCount = 0;
            int addedCount = 0;
            foreach (GridViewRow row in this.grdSearChUserList.Rows)
            {
                CheckBox box = (CheckBox) row.FindControl("chkChoise");
                if (box.Checked)
                {
                    checkedCount++;
                    // The key is unboxed with a direct cast, so the search grid's key field must
                    // hold an int.
                    int userId = (int) this.grdSearChUserList.DataKeys[row.RowIndex].Value;
                    User user = Users.GetUser(userId, false);
                    try
                    {
                        Lanvoza.SystemServices.Roles.AddUserToRole(user.Username, role.Name);
                        addedCount++;
                    }
                    catch
                    {
                    }
                }
            }
            // There are three outcomes: nothing checked, some users added (the message shows
            // addedCount), or rows checked but none added.
            if (checkedCount == 0)
            {
                base.ShowMsg((string) HttpContext.GetGlobalResourceObject("UserInRoles", "IDS_ErrorMessage_CheckUser_Null"), false, true);
            }
            else if (addedCount != 0)
            {
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("UserInRoles", "IDS_Message_AddUserInRoles_Success"), new object[] { addedCount }), true);
            }
            else
            {
                base.ShowMsg((string) HttpContext.GetGlobalResourceObject("UserInRoles", "IDS_ErrorMessage_NoValue"), false, true);
            }
            // Rebinding both grids after the adds lets the page reflect the new membership at
            // once.
            this.BindData();
            this.SearChBindData();
        }

        private void BindData()
        {
            if (base.Page.Request.QueryString["roleId"] != null)
            {
                string roleIdText = base.Page.Request.QueryString["roleId"];
                Guid roleId = new Guid(roleIdText);
                Pagination page = new Pagination();
                // TotalRecords from the result feeds the pager below.
                page.IsCount = true;
                page.PageIndex = this.pager.PageIndex;
                page.PageSize = this.pager.PageSize;
                string sortDirection = this.grdUserList.SortDirection.ToString();
                page.SortBy = this.grdUserList.SortOrderBy;
                page.SortOrder = this.grdUserList.SortOrder;
                RecordSet<int, User> set = Lanvoza.SystemServices.Roles.UsersInRole(page, roleId, false, UserAccountStatus.All);
                this.grdUserList.DataSource = set.Items;
                this.grdUserList.DataBind();
                // One total is assigned to both the pager and the visible counter, so they cannot
                // disagree.
                this.pager.TotalRecords = this.currentPage.TotalRecords = set.TotalRecords;
                // Total pages are worked out only after TotalRecords is set, because
                // CalculateTotalPages reads the pager's own state.
                this.currentPage.TotalPages = this.pager.CalculateTotalPages();
                this.currentPage.PageIndex = this.pager.PageIndex;
                // The grid has just been rebound, so the client-side checkbox events are
                // registered again.
                CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
            }
        }

        private void btnAddInRoles_Click(object sender, EventArgs e)
        {
            this.AddInRoles();
        }

        private void grdUserList_ReBindData(object sender)
        {
            this.BindData();
        }

        private void grdUserList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // A single row removal uses the row's own index into DataKeys and does not look at any
            // checkboxes.
            Guid roleId = new Guid(base.Page.Request.QueryString["roleId"].ToString());
            Role role = Lanvoza.SystemServices.Roles.GetRole(roleId);
            int userId = (int) this.grdUserList.DataKeys[e.RowIndex].Value;
            User user = Users.GetUser(userId, false);
            Lanvoza.SystemServices.Roles.RemoveUserFromRole(user.Username, role.Name);
            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("UserInRoles", "IDS_Message_RemoveUserToRole_Success"), true);
            this.BindData();
            this.SearChBindData();
        }

        protected override void OnInit(EventArgs e)
        {
            // The default skin applies only when no SkinName is given, and it is chosen before
            // base.OnInit(e) runs.
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-UserInRoles.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            Guid roleId = new Guid(base.Page.Request.QueryString["roleId"].ToString());
            Role role = Lanvoza.SystemServices.Roles.GetRole(roleId);
            int removedCount = 0;
            foreach (GridViewRow row in this.grdUserList.Rows)
            {
                // The member grid's checkbox id is "checkboxCol", unlike "chkChoise" in the search
                // grid.
                CheckBox box = (CheckBox) row.FindControl("checkboxCol");
                if (box.Checked)
                {
                    // Convert.ToInt32 accepts any convertible key type, unlike the direct cast in
                    // AddInRoles.
                    int userId = Convert.ToInt32(this.grdUserList.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    User user = Users.GetUser(userId, false);
                    // There is no try/catch here, so an exception from one removal ends the loop
                    // and the handler.
                    Lanvoza.SystemServices.Roles.RemoveUserFromRole(user.Username, role.Name);
                    removedCount++;
                }
            }
            // The grids are rebound only when at least one user was removed; otherwise the user is
            // asked to check a row.
            if (removedCount > 0)
            {
                this.BindData();
                this.SearChBindData();
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("UserInRoles", "IDS_Message_RemoveUserToRole_Success"), true);
            }
            else
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("UserInRoles", "IDS_ErrorMessage_CheckUser"), false, true);
            }
        }

        private void managerSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search goes back to the first page, so it never opens on a page index beyond
            // the new results.
            this.pager1.PageIndex = 0;
            this.SearChBindData();
        }

        private void pager1_IndexChanged(object sender, EventArgs e)
        {
            this.SearChBindData();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void SearChBindData()
        {
            Guid roleId = new Guid(base.Page.Request.QueryString["roleId"].ToString());
            Lanvoza.Common.ManagerQuery item = this.managerSearch.Item;
            // Page size comes from the search control and page index from pager1; the query object
            // is then sent with them.
            this.pager1.PageSize = item.PageSize;
            item.PageIndex = this.pager1.PageIndex;
            // The sort is always ascending by UserName, whatever the search control held.
            item.SortOrder = "ASC";
            item.SortBy = "UserName";
            // The role id is passed to the query along with the search criteria.
            item.RoleId = roleId;
            RecordSet<int, User> userInRolesManagers = MemberManager.GetUserInRolesManagers(item);
            this.grdSearChUserList.DataSource = userInRolesManagers.Items;
            this.grdSearChUserList.DataBind();
            this.pager1.TotalRecords = this.currentPage1.TotalRecords = userInRolesManagers.TotalRecords;
            this.currentPage1.TotalPages = this.pager1.CalculateTotalPages();
            this.currentPage1.PageIndex = this.pager1.PageIndex;
        }

        protected override void AttachChildControls()
        {
            this.grdUserList = (Lanvoza.Web.Controls.CustomGridView) this.FindControl("grdUserList");
            this.pager = (ASPNET.WebControls.Pager) this.FindControl("pager");
            this.currentPage = (CurrentPage) this.FindControl("currentPage");
            // ButtonManager.Create wraps the found control so that it can be used through the
            // IButton Click event.
            this.btnAddInRoles = ButtonManager.Create(this.FindControl("btnAddInRoles"));
            this.pager1 = (ASPNET.WebControls.Pager) this.FindControl("pager1");
            this.currentPage1 = (CurrentPage) this.FindControl("currentPage1");
            this.managerSearch = (ManagerSearch) this.FindControl("managerSearch");
            this.grdSearChUserList = (System.Web.UI.WebControls.GridView) this.FindControl("grdSearChUserList");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
            this.lblRoleName = (Literal) this.FindControl("lblRoleName");
            this.btnAddInRoles.Click += new EventHandler(this.btnAddInRoles_Click);
            this.managerSearch.ReSearch += new ManagerSearch.ReSearchEventHandler(this.managerSearch_ReSearch);
            this.grdUserList.RowDeleting += new GridViewDeleteEventHandler(this.grdUserList_RowDeleting);
            this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
            this.pager.IndexChanged += this.pager_IndexChanged;
            this.pager1.IndexChanged += this.pager1_IndexChanged;
            this.grdUserList.ReBindData += new Lanvoza.Web.Controls.CustomGridView.ReBindDataEventHandler(this.grdUserList_ReBindData);
            // Initial binding happens only on the first request that has a roleId. On postbacks,
            // the handlers rebind after each change.
            if (!base.Page.IsPostBack && (base.Page.Request.QueryString["roleId"] != null))
            {
                // A value without the 8-4-4-4-12 grouping (checked ignoring case) raises
                // ResourceNotFoundException instead of reaching the Guid constructor.
                if (Regex.IsMatch(base.Page.Request.QueryString["roleId"].ToString(), "[A-Z0-9]{8}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{12}", RegexOptions.IgnoreCase))
                {
                    // Both grids are bound before the role lookup, so an unknown role still throws
                    // after the binding queries have run.
                    this.BindData();
                    this.SearChBindData();
                    Guid roleId = new Guid(base.Page.Request.QueryString["roleId"].ToString());
                    Role role = Lanvoza.SystemServices.Roles.GetRole(roleId);
                    if (role == null)
                    {
                        throw new ResourceNotFoundException();
                    }
                    this.lblRoleName.Text = role.Name;
                }
                else
                {
                    throw new ResourceNotFoundException();
                }
            }
            // Runs on every request, postbacks included, so the client checkbox script is always
            // registered.
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }
    }
}
