/*
 * Admin control for managing a list of disallowed names in a grid. It supports adding, inline
 * editing, deleting a single row, and deleting all checked rows. Names are stored HTML-encoded:
 * create and update encode the trimmed input, and RowDataBound decodes it only into the edit box.
 * AttachChildControls sets the grid's DataSource from DisallowedNames.GetNames on every request.
 * The update and delete handlers look up the old name by row index in that list, so its order must
 * match the rendered rows. After each change the list is fetched and bound again.
 */
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System;
using System.Collections;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [Lanvoza.SystemServices.PrivilegeCheck(Resource.ManageDisallowedNames_ManagePage), ParseChildren(true)]
    public class ManageDisallowedNames : AdminFramedTemplatedWebControl
    {
        private GridView grdDisallowedNames;
        private TextBox txtName;
        private IButton btnCreate;
        private IButton lkbDeleteCheck;

        protected override void OnInit(System.EventArgs e)
        {
            // A SkinName set on the control replaces the default skin path, and
            // ExternalSkinFileName is assigned before base.OnInit runs.
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/Shop/Skin-ManageDisallowedNames.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            grdDisallowedNames = (GridView)FindControl("grdDisallowedNames");
            this.txtName = (TextBox)this.FindControl("txtName");
            this.btnCreate = ButtonManager.Create(FindControl("btnCreate"));
            this.lkbDeleteCheck = ButtonManager.Create(FindControl("lkbDeleteCheck"));
            grdDisallowedNames.RowDataBound += this.grdDisallowedNames_RowDataBound;
            // The DataSource is set on every request, postbacks included, but bound only below or
            // after a change. RowUpdating and RowDeleting index into this list to find the old
            // name.
            grdDisallowedNames.DataSource = DisallowedNames.GetNames();
            this.btnCreate.Click += this.btnCreate_Click;
            this.lkbDeleteCheck.Click += this.lkbDeleteCheck_Click;
            grdDisallowedNames.RowEditing += this.grdDisallowedNames_RowEditing;
            grdDisallowedNames.RowCancelingEdit += this.grdDisallowedNames_RowCancelingEdit;
            grdDisallowedNames.RowDeleting += this.grdDisallowedNames_RowDeleting;
            grdDisallowedNames.RowUpdating += this.grdDisallowedNames_RowUpdating;
            // On postback the grid rebuilds from view state, so binding here happens only on the
            // first request.
            if (!Page.IsPostBack)
            {
                this.BindData();
            }
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        void lkbDeleteCheck_Click(object sender, System.EventArgs e)
        {
            int count = 0;
            string message = string.Empty;
            // A checked row's name comes from its label, which RowDataBound filled with the stored
            // encoded value, so DeleteName receives the stored form.
            foreach (GridViewRow row in this.grdDisallowedNames.Rows)
            {
                var cbxChecked = (CheckBox)row.FindControl("checkboxCol");
                if (cbxChecked.Checked)
                {
                    var lblName = (Label)row.FindControl("lblName");
                    string name = lblName.Text;
                    DisallowedNames.DeleteName(name);
                    count += 1;
                }
            }
            // With no checked rows an error is shown and nothing is rebound. Otherwise the count
            // fills the resource message, e.g. three checked rows put 3 into its placeholder.
            if (count == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageDisallowedNames", "IDS_ErrorMessage_No_Check"), false, true);
            }
            else
            {
                message = string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("ManageDisallowedNames", "IDS_Message_Delete_Number"), count);
                ShowMsg(message, true);
                BindData();
            }
        }

        private bool CheckName(string name)
        {
            // Only the exact string "*" is refused. Any other name, including one that merely
            // contains "*", passes.
            if (name.Equals("*"))
            {
                return true;
            }
            return false;
        }

        void grdDisallowedNames_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // The old name is read from the DataSource list set in AttachChildControls, at the
            // edited row's index.
            string name = ((IList)this.grdDisallowedNames.DataSource)[e.RowIndex].ToString();
            var txtEditName = (TextBox)this.grdDisallowedNames.Rows[e.RowIndex].FindControl("txtEditName");
            // Without an edit box the new name falls back to the old one. The 20-character limit
            // below is checked on the encoded text.
            string newName = txtEditName == null ? name : Globals.HtmlEncode(txtEditName.Text.Trim());
            if (string.IsNullOrEmpty(newName) || newName.Length > 20)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageDisallowedNames", "IDS_ErrorMessage_Name_Null"), false);
                return;
            }

            if (CheckName(newName))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageDisallowedNames", "IDS_ErrorMessage_Name"), false);
                return;
            }

            // UpdateName reads and encodes the text box again itself. Setting EditIndex to -1 then
            // leaves edit mode before the grid is rebound.
            this.UpdateName(name, e.RowIndex);
            this.grdDisallowedNames.EditIndex = -1;
            this.grdDisallowedNames.DataSource = DisallowedNames.GetNames();
            this.grdDisallowedNames.DataBind();
        }

        void grdDisallowedNames_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The success message is shown without checking any result from DeleteName.
            DisallowedNames.DeleteName(((IList)this.grdDisallowedNames.DataSource)[e.RowIndex].ToString());
            this.grdDisallowedNames.DataSource = DisallowedNames.GetNames();
            this.grdDisallowedNames.DataBind();
            ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageDisallowedNames", "IDS_Message_Delete_Success"), true);
        }

        void grdDisallowedNames_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            this.grdDisallowedNames.EditIndex = -1;
            this.BindData();
        }

        void grdDisallowedNames_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Rebinding makes the grid render the row at the new EditIndex with its edit template.
            this.grdDisallowedNames.EditIndex = e.NewEditIndex;
            this.BindData();
        }

        protected void BindData()
        {
            this.grdDisallowedNames.DataSource = DisallowedNames.GetNames();
            this.grdDisallowedNames.DataBind();
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        void grdDisallowedNames_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            var lblName = (Label)e.Row.FindControl("lblName");
            if (lblName != null)
            {
                // The label gets the stored value unchanged. Label renders Text without encoding,
                // so an encoded name displays as its original characters.
                lblName.Text = e.Row.DataItem.ToString();
            }
            var updateName = (TextBox)e.Row.FindControl("txtEditName");
            if (updateName != null)
            {
                // The edit box gets the decoded value, so the user edits plain text and
                // RowUpdating encodes it again.
                updateName.Text = Globals.HtmlDecode(e.Row.DataItem.ToString());
            }
        }

        /// <summary>
        /// Takes the old name and the row index, and does nothing for a row without an edit box.
        /// DisallowedNames.UpdateName receives the new name first and the old name second.
        /// </summary>
        protected virtual void UpdateName(string name, int row)
        {
            var updateName = (TextBox)this.grdDisallowedNames.Rows[row].FindControl("txtEditName");
            if (updateName == null)
            {
                return;
            }
            DisallowedNames.UpdateName(Globals.HtmlEncode(updateName.Text.Trim()), name);
        }

        private void btnCreate_Click(object sender, System.EventArgs e)
        {
            // The input is trimmed and encoded before the checks, so the 1 to 20 length rule
            // applies to the encoded string and a blank entry fails it.
            string name = Globals.HtmlEncode(txtName.Text.Trim());
            if (string.IsNullOrEmpty(name) || name.Length > 20)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageDisallowedNames", "IDS_ErrorMessage_Name_Null"), false);
                return;
            }
            if (CheckName(name))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageDisallowedNames", "IDS_ErrorMessage_Name"), false);
                return;
            }
            DisallowedNames.CreateName(name);
            // The text box is cleared only after a successful create, so rejected input stays for
            // correction.
            this.txtName.Text = string.Empty;
            this.grdDisallowedNames.DataSource = DisallowedNames.GetNames();
            this.grdDisallowedNames.DataBind();
            ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageDisallowedNames", "IDS_Message_Create_Success"), true);
        }
    }
}
