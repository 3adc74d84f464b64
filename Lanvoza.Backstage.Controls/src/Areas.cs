/*
 * Shows the shipping areas in a grid and lets an administrator add an area by name, rename a row
 * in place, delete a single row or delete every checked row. Each change goes through an Order
 * method and, when it succeeds, BindData reloads the grid from Order.GetShippingAreas so the page
 * shows the stored list. The skin must load in OnInit before AttachChildControls looks up the
 * grid, buttons and text box by ID. The grid's DataKeys must hold each area's ID, because every
 * row handler reads the ID from there.
 */
using System;
using Lanvoza.Common;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using System.Globalization;
using System.Web.UI;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 地区管理
    /// </summary>
    [PrivilegeCheck(Resource.Areas)]
    [ParseChildren(true)]
    public class Areas : AdminFramedTemplatedWebControl
    {
        private GridView grdAreas;
        private IButton lkbCreate;
        private TextBox txtAddName;
        private IButton lkbDelectCheck;


        /// <summary>
        /// A configured SkinName replaces the default skin path. The path is set before base.OnInit
        /// so that the base class loads the right template.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Logistics/Skin-Areas.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdAreas = (GridView)base.FindControl("grdAreas");
            this.lkbCreate = ButtonManager.Create(base.FindControl("lkbCreate"));
            this.txtAddName = (TextBox)base.FindControl("txtAddName");
            this.lkbDelectCheck = ButtonManager.Create(base.FindControl("lkbDelectCheck"));
            this.lkbCreate.Click += new EventHandler(this.lkbCreate_Click);
            this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
            this.grdAreas.RowEditing += new GridViewEditEventHandler(this.grdAreas_RowEditing);
            this.grdAreas.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdAreas_RowCancelingEdit);
            this.grdAreas.RowUpdating += new GridViewUpdateEventHandler(this.grdAreas_RowUpdating);
            this.grdAreas.RowDeleting += new GridViewDeleteEventHandler(this.grdAreas_RowDeleting);
            // Binding only on the first request lets the grid rebuild its rows from view state on
            // postbacks, so row events still find their controls and DataKeys. The handlers rebind
            // themselves after they change data.
            if (!this.Page.IsPostBack)
            {
                this.BindData();
            }
            // Runs on every request, postbacks included, and registers the checkbox column's
            // client events against the page form's client ID.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);

        }
        /// <summary>
        /// Deletes each row whose checkboxCol box is checked, and counts only the deletes that
        /// Order.DeleteShippingArea reports as done. For example, three checked rows with two
        /// successful deletes give i = 2, which leads to a rebind and the success message. When
        /// nothing is checked, or every delete fails, i stays 0 and the no-selection warning shows
        /// instead.
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            CheckBox cb;
            int i = 0;
            foreach (GridViewRow gvr in this.grdAreas.Rows)
            {
                cb = gvr.FindControl("checkboxCol") as CheckBox;
                // The && keeps unchecked rows from reaching the delete call. The row's data key is
                // converted with the invariant culture to get the area ID.
                if (cb.Checked && Order.DeleteShippingArea(System.Convert.ToInt32(this.grdAreas.DataKeys[gvr.RowIndex].Value, CultureInfo.InvariantCulture)))
                {
                    i++;
                }
            }

            if (i > 0)
            {
                this.BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Areas", "IDS_Message_Delete_Success"), true);
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Areas", "IDS_ErrorMessage_NoCheck"), false, true);

        }
        /// <summary>
        /// Deletes the one area whose row raised the event. Here the data key is cast straight to
        /// int, so the cast throws unless the key is boxed as an int.
        /// </summary>
        private void grdAreas_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            bool result = Order.DeleteShippingArea((int)this.grdAreas.DataKeys[e.RowIndex].Value);
            if (result)
            {
                this.BindData();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Areas", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Areas", "IDS_ErrorMessage_Error"), true);
            }
        }

        /// <summary>
        /// The new name is trimmed and HTML-encoded before it is stored. The grid leaves edit mode
        /// only when the update succeeds, so after a failed update the row stays in edit mode with
        /// no message.
        /// </summary>
        private void grdAreas_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            TextBox txtName_Modify = (TextBox)this.grdAreas.Rows[e.RowIndex].FindControl("txtName");
            ShippingAreaInfo area = new ShippingAreaInfo();
            area.AreaId = System.Convert.ToInt32(this.grdAreas.DataKeys[e.RowIndex].Value, CultureInfo.InvariantCulture);
            area.Name = Globals.HtmlEncode(txtName_Modify.Text.Trim());
            if (Order.UpdateShippingArea(area))
            {
                this.grdAreas.EditIndex = -1;
                this.BindData();
            }
        }

        /// <summary>
        /// An EditIndex of -1 puts no row in edit mode. Setting it does not redraw the grid by
        /// itself; the rebind renders the row as read-only.
        /// </summary>
        private void grdAreas_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            this.grdAreas.EditIndex = -1;
            this.BindData();
        }

        /// <summary>
        /// The rebind renders the chosen row with its edit template, which is where RowUpdating
        /// later finds txtName.
        /// </summary>
        private void grdAreas_RowEditing(object sender, GridViewEditEventArgs e)
        {
            this.grdAreas.EditIndex = e.NewEditIndex;
            this.BindData();
        }

        /// <summary>
        /// Adds an area under the trimmed, HTML-encoded name. On success the input is cleared and
        /// the list is reloaded; otherwise nothing on the page changes.
        /// </summary>
        private void lkbCreate_Click(object sender, EventArgs e)
        {
            if (Order.AddArea(Globals.HtmlEncode(this.txtAddName.Text.Trim())))
            {
                this.txtAddName.Text = string.Empty;
                this.BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Areas", "IDS_Message_Create_Success"), true);
            }
        }

        private void BindData()
        {
            this.grdAreas.DataSource = Order.GetShippingAreas();
            this.grdAreas.DataBind();
        }




    }
}
