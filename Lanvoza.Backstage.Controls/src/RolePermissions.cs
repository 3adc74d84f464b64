/*
 * Edits which operations a role may perform on each resource. The role comes from the roleId query
 * string, which is checked on first load for a GUID shape and an existing role. BindResourceGroup
 * binds the outer grid of resource groups. Each outer row's RowDataBound then fills a nested grid
 * of resources, and each resource row gets a checkbox list of operations, ticked from the stored
 * privileges. The set button walks the same nested structure, writes every checkbox state back and
 * rebinds, so the page shows what was stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Core;
using Lanvoza.SystemServices;

using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [AdministerCheck(true)]
    [ParseChildren(true)]
    public class RolePermissions : AdminFramedTemplatedWebControl
    {
        private GridView grdDetail;
        private IButton btnSet;
        private Literal lblRoleName;

        protected override void OnInit(EventArgs e)
        {
            // When no SkinName is given, the control's default skin file is used; either way the
            // choice is made before base.OnInit runs.
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-RolePermissions.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }


        protected override void AttachChildControls()
        {
            grdDetail = (GridView)FindControl("grdDetail");
            btnSet = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("btnSet"));
            lblRoleName = (Literal)FindControl("lblRoleName");
            // Handlers are attached on every request, postbacks included, because ASP.NET raises
            // click and row events only to handlers attached during the current request.
            grdDetail.RowDataBound += new GridViewRowEventHandler(grdDetail_RowDataBound);
            btnSet.Click += new EventHandler(btnSet_Click);

            // Binding happens only on first load. On postback the rows and checkbox states come
            // back from view state and posted data, which btnSet_Click reads.
            if (!this.Page.IsPostBack)
            {
                // The pattern looks for the 8-4-4-4-12 layout of letters and digits, ignoring
                // case; a value without it ends the request with ResourceNotFoundException.
                if (Regex.IsMatch(Page.Request.QueryString["roleId"].ToString(), "[A-Z0-9]{8}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{12}", RegexOptions.IgnoreCase))
                {
                    // Binding runs before the role lookup, so an unknown role still throws, just
                    // after the grids were filled.
                    BindResourceGroup();
                    Guid roleId = new Guid(this.Page.Request.QueryString["roleId"].ToString());
                    Role role = Lanvoza.SystemServices.Roles.GetRole(roleId);
                    if (role != null)
                    {
                        lblRoleName.Text = role.Name;
                    }
                    else
                    {
                        throw new ResourceNotFoundException();
                    }

                }
                else
                {
                    throw new ResourceNotFoundException();
                }
            }

        }

        /// <summary>
        /// 绑定资源组
        /// </summary>
        private void BindResourceGroup()
        {
            // DataBind raises grdDetail_RowDataBound for each group row, so after this line every
            // nested grid and checkbox list is already filled.
            grdDetail.DataSource = Lanvoza.SystemServices.Roles.GetMainResourceGroup();
            grdDetail.DataBind();
            foreach (GridViewRow gvr in grdDetail.Rows)
            {
                // Each group row's label collects one id per checkbox item in that group,
                // comma-separated with a trailing comma. An id is the list's ClientID, an
                // underscore and the item index, e.g. a list with ClientID "x" and three items
                // adds "x_0,x_1,x_2,".
                Label lbl = (Label)gvr.FindControl("lblCheckBoxList");
                GridView gv = (GridView)gvr.FindControl("grdResources");
                foreach (GridViewRow gvRow in gv.Rows)
                {
                    CheckBoxList chkLstOperation = new CheckBoxList();
                    chkLstOperation = (CheckBoxList)gvRow.FindControl("chkLstOperation");
                    for (int i = 0; i < chkLstOperation.Items.Count; i++)
                    {
                        lbl.Text += chkLstOperation.ClientID + "_" + i + ",";
                    }
                }
            }
        }

        private void grdDetail_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The group's key is unboxed straight to int, so the outer grid's key field must
                // hold an int value.
                int groupId = (int)grdDetail.DataKeys[e.Row.RowIndex].Value;
                GridView gvTwo = (GridView)e.Row.FindControl("grdResources");
                IList<ResourceBroseInfo> rbis = Lanvoza.SystemServices.Roles.GetResourceDetail(groupId);
                gvTwo.DataSource = rbis;
                gvTwo.DataBind();
                // The query value was validated on first load; it is read again here for every
                // group row while DataBind runs.
                Guid roleID = new Guid(this.Page.Request.QueryString["roleId"].ToString());
                foreach (GridViewRow er in gvTwo.Rows)
                {
                    Literal lR = (Literal)er.FindControl("litResourceId");
                    // A resource id that is missing or not a number becomes 0 and is still used
                    // for the operation lookup and privilege checks.
                    int resoutceID = Globals.SafeInt(lR.Text.Trim(), 0);
                    CheckBoxList chkLstOperation = new CheckBoxList();
                    chkLstOperation = (CheckBoxList)er.FindControl("chkLstOperation");
                    chkLstOperation.DataSource = Lanvoza.SystemServices.Roles.GetOperationDetail(resoutceID);
                    chkLstOperation.DataValueField = "OperationId";
                    chkLstOperation.DataTextField = "OperationName";
                    chkLstOperation.DataBind();
                    // Each operation costs one PrivilegeInRoles call; items the role already holds
                    // start ticked and the others stay unticked.
                    for (int index = 0; index < chkLstOperation.Items.Count; index++)
                    {
                        int operationId = Globals.SafeInt(chkLstOperation.Items[index].Value.ToString(), 0);
                        if (Lanvoza.SystemServices.Roles.PrivilegeInRoles(roleID, resoutceID, operationId))
                        {
                            chkLstOperation.Items[index].Selected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置按钮
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            // Every shown operation is written, not only the changed ones: ticked items are added
            // and unticked items are deleted for this role and resource.
            Guid roleId = new Guid(this.Page.Request.QueryString["roleId"].ToString());

            foreach (GridViewRow gvRow in grdDetail.Rows)
            {
                GridView gvResources = (GridView)gvRow.FindControl("grdResources");
                foreach (GridViewRow grdrResources in gvResources.Rows)
                {
                    CheckBoxList chkLstOperation = new CheckBoxList();
                    // Here the resource id comes from the nested grid's data key, while the bound
                    // display read it from the litResourceId literal; both must name the same
                    // resource.
                    int resourceId = Globals.SafeInt(gvResources.DataKeys[grdrResources.RowIndex].Value.ToString(), 0);

                    chkLstOperation = (CheckBoxList)grdrResources.FindControl("chkLstOperation");
                    for (int i = 0; i < chkLstOperation.Items.Count; i++)
                    {
                        int operationId = Globals.SafeInt(chkLstOperation.Items[i].Value, 0);
                        if (chkLstOperation.Items[i].Selected)
                        {
                            Lanvoza.SystemServices.Roles.AddPrivilegeInRoles(roleId, resourceId, operationId);
                        }
                        else
                        {
                            Lanvoza.SystemServices.Roles.DeletePrivilegeInRoles(roleId, resourceId, operationId);
                        }

                    }
                }
            }
            ShowMsg((string)HttpContext.GetGlobalResourceObject("RolePermissions", "IDS_Message_SetSuccess"), true);
            // Rebinding reruns RowDataBound, so the ticks now reflect the stored privileges.
            BindResourceGroup();
        }
    }
}
