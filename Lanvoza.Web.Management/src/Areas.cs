/*
 * Manages the list of shipping areas in a GridView. A text box and button add an area, the grid's
 * edit, update, cancel and delete events change single rows, and a second button deletes every
 * checked row. Each handler calls a Sales method and then BindData, which reloads
 * Sales.GetShippingAreas into the grid, so after a successful change the grid shows the reloaded
 * stored data. Event handlers are attached on every request in AttachChildControls, while the
 * initial bind happens only on the first load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;

using Lanvoza.SalesManagement.Components;


using Lanvoza.SystemServices;
using System.Globalization;


namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    [PrivilegeCheck(Privilege.RegionalSettings)]
    public class Areas : AdminFramedTemplatedWebControl
    {
        private GridView grdAreas;
        private IButton lkbCreate;
        private TextBox txtAddName;
        private IButton lkbDelectCheck;
        #region "EventHandling"

        protected override void AttachChildControls()
        {
            this.grdAreas = (GridView)this.FindControl("grdAreas");

            this.lkbCreate = ButtonManager.Create(this.FindControl("lkbCreate"));
            this.txtAddName = (TextBox)this.FindControl("txtAddName");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));

            this.lkbCreate.Click += new EventHandler(this.lkbCreate_Click);
            this.lkbDelectCheck.Click += new EventHandler(lkbDelectCheck_Click);
            grdAreas.RowEditing += new GridViewEditEventHandler(grdAreas_RowEditing);
            grdAreas.RowCancelingEdit += new GridViewCancelEditEventHandler(grdAreas_RowCancelingEdit);
            grdAreas.RowUpdating += new GridViewUpdateEventHandler(grdAreas_RowUpdating);
            grdAreas.RowDeleting += new GridViewDeleteEventHandler(grdAreas_RowDeleting);
            if (!Page.IsPostBack)
            {
                this.BindData();
            }
            // The client-side checkbox script is registered on every request, postbacks included,
            // using the form's client ID.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            int CategoryId = 0;
            CheckBox checkbox;
            // i counts only the deletions Sales reports as successful, not the rows that were
            // checked.
            int i = 0;
            foreach (GridViewRow dr in grdAreas.Rows)
            {
                checkbox = (CheckBox)dr.FindControl("checkboxCol");
                if (checkbox.Checked)
                {
                    // Row IDs come from the grid's DataKeys at the row's index, so the grid needs
                    // its data key set to the area ID.
                    CategoryId = Convert.ToInt32(grdAreas.DataKeys[dr.RowIndex].Value, CultureInfo.InvariantCulture);
                    if (Sales.DeleteShippingArea(CategoryId))
                        i++;
                }
            }
            // If no deletion succeeds, including when rows were checked but every delete failed,
            // the no-selection message is shown and the grid is not rebound.
            if (i > 0)
            {
                this.BindData();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Areas", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Areas", "IDS_ErrorMessage_NoCheck"), false, true);
            }
        }
        void grdAreas_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            if (Sales.DeleteShippingArea((int)this.grdAreas.DataKeys[e.RowIndex].Value))
            {
                this.BindData();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Areas", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Areas", "IDS_ErrorMessage_Error"), true);
            }
        }

        void grdAreas_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            TextBox txtName;

            txtName = (TextBox)grdAreas.Rows[e.RowIndex].FindControl("txtName");
            
            // The new name is trimmed and HTML-encoded before storage, so " A&B " is saved as
            // "A&amp;B".
            if (Sales.UpdateShippingArea(new ShippingAreaInfo() { AreaId = Convert.ToInt32(grdAreas.DataKeys[e.RowIndex].Value, CultureInfo.InvariantCulture), Name = Globals.HtmlEncode(txtName.Text.Trim()) }))
            {
                // The row leaves edit mode only on success; if the update fails, it stays in edit
                // mode and no message is shown.
                grdAreas.EditIndex = -1;
                this.BindData();
            }
        }

        void grdAreas_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            this.grdAreas.EditIndex = -1;
            this.BindData();
        }

        void grdAreas_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting the edit index alone does not redraw the row; the rebind renders the chosen
            // row with its edit template.
            this.grdAreas.EditIndex = e.NewEditIndex;
            this.BindData();
        }

        private void lkbCreate_Click(object sender, EventArgs e)
        {            
            // Uses the same trim and encoding as row updates. On failure the typed name stays in
            // the box and nothing is shown.
            if (Sales.AddArea(Globals.HtmlEncode(this.txtAddName.Text.Trim())))
            {
                this.txtAddName.Text = string.Empty;
                this.BindData();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Areas", "IDS_Message_Create_Success"), true);
            }
        }

        private void BindData()
        {
            this.grdAreas.DataSource = Sales.GetShippingAreas();
            this.grdAreas.DataBind();
        }

        #endregion
    }
}
