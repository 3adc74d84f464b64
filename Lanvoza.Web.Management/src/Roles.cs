/*
 * Lists the roles that are not built in, and lets an administrator add, edit, delete and
 * batch-delete them, or jump to a role's members or permissions. AttachChildControls finds the
 * template controls, wires the button and grid events, and binds the grid on first load. Each
 * handler changes roles through the SystemServices.Roles service and then calls BindUserGroup
 * again so the grid shows the stored state. BindUserGroup leaves built-in roles out of the grid,
 * and the row handlers check the role name again before editing, deleting or redirecting. Edit
 * mode is kept across postbacks in grdGroupList.EditIndex.
 */
using Lanvoza.Components.Validation;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// ParseChildren(true) makes ASP.NET parse nested markup inside this control as properties, not
    /// as child controls.
    /// </summary>
    [AdministerCheck(true),System.Web.UI.ParseChildren(true)]
    public class Roles : AdminFramedTemplatedWebControl
	{
        /// <summary>
        /// Rows are keyed by role ID: every handler casts grdGroupList.DataKeys[rowIndex].Value to
        /// Guid, so the grid's data key has to be the role's Guid.
        /// </summary>
        private GridView grdGroupList;
		private TextBox txtRoleName;
		private TextBox txtRoleDesc;
		private IButton btnSubmitRoles;
        private IButton lkbtnDeleteCheck;
		
		protected override void AttachChildControls()
		{
            // Each lookup is cast directly, so a template control of another type throws
            // InvalidCastException; a missing one is null and fails at the event wiring below.
            grdGroupList = (GridView)FindControl("grdGroupList");
            txtRoleName = (TextBox)FindControl("txtRoleName");
            txtRoleDesc = (TextBox)FindControl("txtRoleDesc");
            btnSubmitRoles = ButtonManager.Create(FindControl("btnSubmitRoles"));
            lkbtnDeleteCheck = ButtonManager.Create(FindControl("lkbtnDeleteCheck"));

            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
            // Event subscriptions are not kept between requests, so they are attached on every
            // request; without this, postback clicks and row commands would raise nothing here.
            btnSubmitRoles.Click += new EventHandler(btnSubmitRoles_Click);
            grdGroupList.RowCommand += new GridViewCommandEventHandler(grdGroupList_RowCommand);
            grdGroupList.RowEditing += new GridViewEditEventHandler(grdGroupList_RowEditing);
            grdGroupList.RowUpdating += new GridViewUpdateEventHandler(grdGroupList_RowUpdating);
            grdGroupList.RowCancelingEdit += new GridViewCancelEditEventHandler(grdGroupList_RowCancelingEdit);
            grdGroupList.RowDeleting += new GridViewDeleteEventHandler(grdGroupList_RowDeleting);
            lkbtnDeleteCheck.Click += new EventHandler(lkbtnDeleteCheck_Click);
            // On postbacks the grid rebuilds its rows from view state, which keeps the checkbox
            // states and row indices the handlers read; binding again here would clear the checked
            // boxes before lkbtnDeleteCheck_Click runs.
            if (!Page.IsPostBack)
            {
                BindUserGroup();
            }
		}

        /// <summary>
        /// 批量删除角色事件
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            // Counts checked rows; zero means nothing was selected.
            int i = 0;
            CheckBox cb;
            Role role;
            foreach (GridViewRow row in grdGroupList.Rows)
            {
                 cb = (CheckBox)row.FindControl("checkboxCol");
                 if (cb.Checked)
                 {
                     i++;
                     role = new Role();
                     // The role is loaded again by the row's Guid key, so DeleteRole gets the
                     // stored role and not the text shown in the grid.
                     role = Lanvoza.SystemServices.Roles.GetRole((Guid)grdGroupList.DataKeys[row.RowIndex].Value);
                     Lanvoza.SystemServices.Roles.DeleteRole(role);
                 }
            }
            // With nothing checked, this returns before rebinding, so the grid stays as it was.
            if (i == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_NoChoise"), false, true);
                return;
            }
            // Rebinds once after all deletions: three checked rows give three DeleteRole calls and
            // then a single rebind.
            BindUserGroup();
            ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_Message_DeleteSuccess"), true);
        }

        /// <summary>
        /// Called after every change on this page and is public, so it always reloads all roles
        /// rather than patching the grid.
        /// </summary>
        public void BindUserGroup()
        {
            ArrayList arryRole = Lanvoza.SystemServices.Roles.GetRoles();
            ArrayList ar_Role = new ArrayList();
            foreach (Role role in arryRole)
            {
                // Built-in roles never reach the data source, so the batch delete can only reach
                // roles listed here.
                if (!SystemServices.Roles.IsBuiltInRole(role.Name))
                {
                    ar_Role.Add(role);
                }
            }
            grdGroupList.DataSource = ar_Role;
            grdGroupList.DataBind();
        }

        private void grdGroupList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // Setting EditIndex to -1 leaves edit mode; the rebind is needed for the row to render
            // its normal template again.
            grdGroupList.EditIndex = -1;
            BindUserGroup();
        }

        private void grdGroupList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            Role editrole = new Role();

            TextBox txtRoleNames = (TextBox)grdGroupList.Rows[e.RowIndex].FindControl("txtRoleNames");
            // A blank or whitespace-only name returns early without resetting EditIndex, so the
            // row stays in edit mode for correction.
            if (string.IsNullOrEmpty(txtRoleNames.Text.Trim()))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_RoleName"), false, true);
                return;
            }
            // These text boxes exist only in the edit template of the row at e.RowIndex.
            TextBox txtRoleDescription = (TextBox)grdGroupList.Rows[e.RowIndex].FindControl("txtRoleDescription");

            editrole.RoleID = (Guid)grdGroupList.DataKeys[e.RowIndex].Value;
            // Both values go through Globals.HtmlEncode, just as in btnSubmitRoles_Click, so added
            // and edited roles are stored in the same form.
            editrole.Name = Globals.HtmlEncode(txtRoleNames.Text.Trim());
            editrole.Description = Globals.HtmlEncode(txtRoleDescription.Text.Trim());

            // Validates against the "Refer" rule set; on failure each message is formatted and
            // appended into one string, and the row stays in edit mode.
            ValidationResults res = Validation.Validate<Role>(editrole, new string[] { "Refer" });
            string errors = string.Empty;
            if (!res.IsValid)
            {
                foreach (ValidationResult result in res) errors += Formatter.FormatErrorMessage(result.Message);
                this.ShowMsg(errors, false);
            }
            else
            {
                // Only a valid role is saved, and only then does the grid leave edit mode and
                // rebind.
                Lanvoza.SystemServices.Roles.UpdateRole(editrole);
                grdGroupList.EditIndex = -1;
                BindUserGroup();
            }
        }

        private void grdGroupList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The built-in check uses the name in the row's label, while the deletion itself uses
            // the Guid data key.
            Label txtRoleName = (Label)grdGroupList.Rows[e.RowIndex].FindControl("lblRoleName");
            string RoleName = txtRoleName.Text;
            if (Lanvoza.SystemServices.Roles.IsBuiltInRole(RoleName))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_SystemEstablishRole"), false, true);
                return;
            }
            Role deleterole = new Role();
            deleterole = Lanvoza.SystemServices.Roles.GetRole((Guid)grdGroupList.DataKeys[e.RowIndex].Value);
            Lanvoza.SystemServices.Roles.DeleteRole(deleterole);
            BindUserGroup();
            ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_Message_DeleteSuccess"), true);
        }

        private void grdGroupList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Editing is refused for built-in roles before EditIndex changes, so their rows never
            // show the edit template.
            Label txtRoleName = (Label)grdGroupList.Rows[e.NewEditIndex].FindControl("lblRoleName");
            string RoleName = txtRoleName.Text;
            if (Lanvoza.SystemServices.Roles.IsBuiltInRole(RoleName))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_SystemEstablishRole"), false, true);
                return;
            }
            grdGroupList.EditIndex = e.NewEditIndex;
            BindUserGroup();
        }

        private void grdGroupList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The row comes from the NamingContainer of the control that raised the command, not
            // from CommandArgument.
            GridViewRow rowSelect = (GridViewRow)((Control)e.CommandSource).NamingContainer;
            int RowIndex = rowSelect.RowIndex;
            Label txtRoleName = (Label)grdGroupList.Rows[RowIndex].FindControl("lblRoleName");
            string RoleName = string.Empty;
            // If the row has no lblRoleName label, RoleName stays empty and the built-in check
            // runs on the empty string.
            if (txtRoleName != null)
            {
                RoleName = txtRoleName.Text;
            }
            // RowCommand also fires for the grid's edit, update, cancel and delete commands; their
            // names match neither branch here and they are handled by their own events.
            if (e.CommandName == "UserInRoles")
            {
                if (Lanvoza.SystemServices.Roles.IsBuiltInRole(RoleName))
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_SystemEstablishRole"), false, true);
                }
                else
                {
                    // Response.Redirect ends the current response, so no rebind or message follows
                    // a successful redirect.
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_userinroles", new object[] { (Guid)grdGroupList.DataKeys[RowIndex].Value }));


                }
            }
            if (e.CommandName == "editRolesPermissions")
            {
                if (Lanvoza.SystemServices.Roles.IsBuiltInRole(RoleName))
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_SystemEstablishRole"), false, true);
                }
                else
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_rolepermission", new object[] { (Guid)grdGroupList.DataKeys[RowIndex].Value }));
                }
            }
        }
		
		protected void btnSubmitRoles_Click(object sender, EventArgs e)
		{
            string rolename = Globals.HtmlEncode(this.txtRoleName.Text.Trim());
            string roledesc = Globals.HtmlEncode(this.txtRoleDesc.Text.Trim());

            // Both limits are checked after Globals.HtmlEncode, so they apply to the encoded text
            // that will be stored, not to what was typed.
            if (rolename.Length > 100)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_RoleName"), false);
                return;
            }

            if (roledesc.Length > 1000)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Roles", "IDS_ErrorMessage_RoleDesc"), false);
                return;
            }

            // Check to see if user group already exists
            if (!SystemServices.MemberRoleProfileProvider.Instance().Roles.RoleExists(rolename))
            {
                // AddRole takes only a name, so the role is created, read back by the same encoded
                // name, and then updated to set its description.
                Lanvoza.SystemServices.Roles.AddRole(rolename);
                Role role = Lanvoza.SystemServices.Roles.GetRole(rolename);
                role.Name = rolename;
                role.Description = roledesc;
                Lanvoza.SystemServices.Roles.UpdateRole(role);

                // After a successful add, the grid is rebound and the inputs are cleared; a
                // duplicate name leaves the inputs as typed.
                BindUserGroup();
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
