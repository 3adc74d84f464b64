/*
 * Manages roles. A grid lists every role that is not built in, with inline edit, single and bulk
 * delete, and commands that redirect to a role's members or permissions page; a form adds new
 * roles. Each row's data key is the role's Guid, which every handler reads to reach the stored
 * role. Built-in roles are filtered out when binding and are also rejected by name in the edit,
 * delete and command handlers. Every successful change ends with BindUserGroup, so the grid is
 * rebuilt from the store, after EditIndex is set wherever the mode changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;



namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheck(Resource.userGroup)]
    [ParseChildren(true)]

    public class Roles : AdminFramedTemplatedWebControl
    {

        private GridView grdGroupList;
        private TextBox txtRoleName;
        private TextBox txtRoleDesc;
        private IButton btnSubmitRoles;
        private Lanvoza.Web.Controls.IButton lkbtnDeleteCheck;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-Roles.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }


        protected override void AttachChildControls()
        {
            grdGroupList = (GridView)FindControl("grdGroupList");
            txtRoleName = (TextBox)FindControl("txtRoleName");
            txtRoleDesc = (TextBox)FindControl("txtRoleDesc");
            btnSubmitRoles = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("btnSubmitRoles"));
            lkbtnDeleteCheck = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("lkbtnDeleteCheck"));

            // Registers the page-level checkbox handling for the grid's checkbox column, keyed by
            // the form's client id.
            Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);

            // These are wired on every request, since ASP.NET raises postback events only to
            // handlers attached during the current request.
            btnSubmitRoles.Click += new EventHandler(btnSubmitRoles_Click);
            grdGroupList.RowCommand += new GridViewCommandEventHandler(grdGroupList_RowCommand);
            grdGroupList.RowEditing += new GridViewEditEventHandler(grdGroupList_RowEditing);
            grdGroupList.RowUpdating += new GridViewUpdateEventHandler(grdGroupList_RowUpdating);
            grdGroupList.RowCancelingEdit += new GridViewCancelEditEventHandler(grdGroupList_RowCancelingEdit);
            grdGroupList.RowDeleting += new GridViewDeleteEventHandler(grdGroupList_RowDeleting);
            lkbtnDeleteCheck.Click += new EventHandler(lkbtnDeleteCheck_Click);

            // Binding only on first load keeps the posted checkbox and text box values of the
            // rows, which the delete and update handlers read; rebinding here would replace them.
            if (!Page.IsPostBack)
            {
                //绑定角色组列表
                BindUserGroup();
            }

        }




        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            // Checked rows are counted so that pressing the button with none checked shows an
            // error instead of a success message.
            int num = 0;
            foreach (GridViewRow gvr in grdGroupList.Rows)
            {
                CheckBox hcheck = (CheckBox)gvr.FindControl("checkboxCol");

                if (hcheck.Checked)
                {
                    num++;
                    Role role = new Role();
                    // The stored role is fetched by the row's Guid key and deleted; built-in roles
                    // never appear in the grid, so they cannot be checked here.
                    role = Lanvoza.SystemServices.Roles.GetRole((Guid)this.grdGroupList.DataKeys[gvr.RowIndex].Value);
                    Lanvoza.SystemServices.Roles.DeleteRole(role);
                }

            }
            if (num == 0)
            {
                // Nothing was deleted, so the grid is left as it was.
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_NoChoise"), false, true);
            }
            else
            {
                BindUserGroup();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_Message_DeleteSuccess"), true);
            }
        }

        /// <summary>
        /// 绑定用户组列表
        /// </summary>
        public void BindUserGroup()
        {

            // The built-in check is by role name. Only the remaining roles are bound, so grid row
            // indexes match positions in arrGroupList, not in groupList.
            ArrayList groupList = Lanvoza.SystemServices.Roles.GetRoles(0, false, true);
            ArrayList arrGroupList = new ArrayList();
            foreach (Role group in groupList)
            {
                if (!Lanvoza.SystemServices.Roles.IsBuiltInRole(group.Name))
                {
                    arrGroupList.Add(group);
                }
            }
            this.grdGroupList.DataSource = arrGroupList;
            this.grdGroupList.DataBind();

        }

        private void grdGroupList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // Setting EditIndex to -1 leaves edit mode, and the rebind then renders every row with
            // its item template.
            grdGroupList.EditIndex = -1;
            BindUserGroup();
        }

        private void grdGroupList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            Role role = new Role();
            // These locals hide the form fields of the same names; they are the row's
            // edit-template boxes txtRoleNames and txtRoleDescription.
            TextBox txtRoleName = (TextBox)grdGroupList.Rows[e.RowIndex].FindControl("txtRoleNames");
            // A blank name shows an error and returns without resetting EditIndex, so the row
            // stays in edit mode with the typed values.
            if (string.IsNullOrEmpty(txtRoleName.Text.Trim()))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_RoleName"), false, true);
                return;
            }

            TextBox txtRoleDesc = (TextBox)grdGroupList.Rows[e.RowIndex].FindControl("txtRoleDescription");
            // Only the id, name and description are set on a fresh Role before UpdateRole.
            role.RoleID = (Guid)grdGroupList.DataKeys[e.RowIndex].Value;
            // Name and description are stored HTML-encoded, the same as on insert. For example,
            // "A&B" is stored as "A&amp;B".
            role.Name = Globals.HtmlEncode(txtRoleName.Text.Trim());
            role.Description = Globals.HtmlEncode(txtRoleDesc.Text.Trim());
            Lanvoza.SystemServices.Roles.UpdateRole(role);

            grdGroupList.EditIndex = -1;
            BindUserGroup();
        }

        private void grdGroupList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

            // The name comes from the label shown in the row, so the built-in check uses the
            // displayed, stored text.
            Label lblRoleName = (Label)grdGroupList.Rows[e.RowIndex].FindControl("lblRoleName");


            string roleName = lblRoleName.Text;
            if (Lanvoza.SystemServices.Roles.IsBuiltInRole(roleName))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_SystemEstablishRole"), false, true);
                return;
            }

            Role role = new Role();
            role = Lanvoza.SystemServices.Roles.GetRole((Guid)grdGroupList.DataKeys[e.RowIndex].Value);
            Lanvoza.SystemServices.Roles.DeleteRole(role);
            BindUserGroup();
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_Message_DeleteSuccess"), true);
        }

        private void grdGroupList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            Label lblRoleName = (Label)grdGroupList.Rows[e.NewEditIndex].FindControl("lblRoleName");
            string roleName = lblRoleName.Text;

            if (Lanvoza.SystemServices.Roles.IsBuiltInRole(roleName))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_SystemEstablishRole"), false, true);
                return;
            }

            // EditIndex must be set before rebinding for the row to render with its edit template.
            grdGroupList.EditIndex = e.NewEditIndex;
            BindUserGroup();
        }

        private void grdGroupList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The clicked control's naming container is its GridViewRow, which gives the row index
            // for both the name label and the data key.
            int index = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
            Label lblRoleName = (Label)grdGroupList.Rows[index].FindControl("lblRoleName");

            string roleName = string.Empty;
            // When the row has no lblRoleName control, the name stays empty and is still passed to
            // IsBuiltInRole.
            if (lblRoleName != null)
            {
                roleName = lblRoleName.Text;
            }

            // RowCommand is raised for every command from the grid, so only these two names are
            // handled here; edit and delete commands go on to their own events.
            if (e.CommandName == "UserInRoles")
            {
                if (Lanvoza.SystemServices.Roles.IsBuiltInRole(roleName))
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_SystemEstablishRole"), false, true);
                }
                else
                {
                    // Response.Redirect ends the request here, after the role's Guid is formatted
                    // into the named admin URL.
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_userinroles", (Guid)grdGroupList.DataKeys[index].Value));
                }

            }

            if (e.CommandName == "editRolesPermissions")
            {
                if (Lanvoza.SystemServices.Roles.IsBuiltInRole(roleName))
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_SystemEstablishRole"), false, true);
                    return;
                }

                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_rolepermission", (Guid)grdGroupList.DataKeys[index].Value));
            }
        }

        protected void btnSubmitRoles_Click(object sender, EventArgs e)
        {
            // The existence check uses the trimmed name as typed, while the role is created and
            // stored under its HTML-encoded form.
            if (!MemberRoleProfileProvider.Instance().Roles.RoleExists(txtRoleName.Text.Trim()))
            {

                Lanvoza.SystemServices.Roles.AddRole(Globals.HtmlEncode(txtRoleName.Text.Trim()));
                // The new role is read back by its encoded name so that the description can be
                // saved through UpdateRole, since the AddRole call passes only the name.
                Role role = Lanvoza.SystemServices.Roles.GetRole(Globals.HtmlEncode(txtRoleName.Text.Trim()), true, true);
                role.Name = Globals.HtmlEncode(txtRoleName.Text.Trim());
                role.Description = Globals.HtmlEncode(txtRoleDesc.Text.Trim());
                Lanvoza.SystemServices.Roles.UpdateRole(role);

                BindUserGroup();
                // The form is cleared only after a successful add; on a duplicate name the typed
                // values stay.
                Reset();

                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_Message_AddRole_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_Redundant_Name"), false);
            }
        }

        private void Reset()
        {
            txtRoleName.Text = string.Empty;
            txtRoleDesc.Text = string.Empty;
        }


    }
}
