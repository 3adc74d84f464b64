/*
 * Manages the list of hot search keywords shown by the store. The grid always shows
 * StoreManager.GetHotKeywords(50), and every change rebinds that same list. Changes are add,
 * inline edit, single or checked-row delete, and moving a row up or down. Adds and edits first
 * check the text against that list through IsSame, and store it HTML-encoded.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.StoreManagement.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [PrivilegeCheck(Privilege.SetHotword)]
    public class ManageHotKeywords : AdminFramedTemplatedWebControl
    {
        private IButton btnCancel;
        private IButton btnSubmitHotkeyword;
        private CustomGridView grdHotKeywords;
        private IButton lkbDelectCheck;
        private TextBox txtHotKeywords;

        protected override void AttachChildControls()
        {
            this.grdHotKeywords = (CustomGridView) this.FindControl("grdHotKeywords");
            this.btnSubmitHotkeyword = ButtonManager.Create(this.FindControl("btnSubmitHotkeyword"));
            this.btnCancel = ButtonManager.Create(this.FindControl("btnCancel"));
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
            this.txtHotKeywords = (TextBox) this.FindControl("txtHotKeywords");
            this.btnSubmitHotkeyword.Click += new EventHandler(this.btnSubmitHotkeyword_Click);
            this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
            this.grdHotKeywords.RowDeleting += new GridViewDeleteEventHandler(this.grdHotKeywords_RowDeleting);
            this.grdHotKeywords.RowCommand += new GridViewCommandEventHandler(this.grdHotKeywords_RowCommand);
            this.grdHotKeywords.RowEditing += new GridViewEditEventHandler(this.grdHotKeywords_RowEditing);
            this.grdHotKeywords.RowUpdating += new GridViewUpdateEventHandler(this.grdHotKeywords_RowUpdating);
            this.grdHotKeywords.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdHotKeywords_RowCancelingEdit);
            // Binds only on the first request so that checked boxes, DataKeys and the edit index
            // survive postbacks through view state.
            if (!base.Page.IsPostBack)
            {
                this.BindData();
            }
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            int deletedCount = 0;
            foreach (GridViewRow row in this.grdHotKeywords.Rows)
            {
                CheckBox box = (CheckBox) row.FindControl("checkboxCol");
                // Rows without a check box, or with it unchecked, are skipped; ids come from
                // DataKeys by row index, so only rows currently shown (at most 50) can be deleted.
                if ((box != null) && box.Checked)
                {
                    int hotWordId = (int) this.grdHotKeywords.DataKeys[row.RowIndex].Value;
                    StoreManager.DeleteHotKeywords(hotWordId);
                    deletedCount++;
                }
            }
            // The list is rebound only when something was deleted; otherwise the grid stays as it
            // is and an error message is shown.
            if (deletedCount > 0)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageHotKeywords", "IDS_Message_Delete_Success"), true);
                this.BindData();
            }
            else
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageHotKeywords", "IDS_ErrorMessage_Delete_Select"), false);
            }
        }

        private void grdHotKeywords_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // -1 leaves edit mode; rebinding is needed for the row to render in read-only form
            // again.
            this.grdHotKeywords.EditIndex = -1;
            this.BindData();
        }

        private void grdHotKeywords_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            int hotWordId = (int) this.grdHotKeywords.DataKeys[e.RowIndex].Value;
            // The edit template must contain txtKeyword; the check for empty text uses the
            // untrimmed value, while the duplicate check uses the trimmed one.
            TextBox box = (TextBox) this.grdHotKeywords.Rows[e.RowIndex].FindControl("txtKeyword");
            if (!string.IsNullOrEmpty(box.Text))
            {
                if (this.IsSame(box.Text.Trim()))
                {
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageHotKeywords", "IDS_ErrorMessage_UpdateSameKeywords"), false);
                }
                else
                {
                    StoreManager.UpdateHotWords(hotWordId, Globals.HtmlEncode(box.Text));
                }
                // The row leaves edit mode whether the update ran or was refused as a duplicate.
                this.grdHotKeywords.EditIndex = -1;
                this.BindData();
            }
            else
            {
                // Empty text keeps the row in edit mode and shows a fixed message without saving.
                this.ShowMsg("关键字不能为空", false);
            }
        }

        private void grdHotKeywords_RowEditing(object sender, GridViewEditEventArgs e)
        {
            this.grdHotKeywords.EditIndex = e.NewEditIndex;
            this.BindData();
        }

        private void grdHotKeywords_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // GridView raises RowCommand for every button in a row, including edit and delete; for
            // those, swapHotWordId stays 0 and nothing is swapped.
            int rowIndex = ((GridViewRow) ((Control) e.CommandSource).NamingContainer).RowIndex;
            int hotWordId = (int) this.grdHotKeywords.DataKeys[rowIndex].Value;
            int swapHotWordId = 0;
            // "Fall" swaps with the row below and "Rise" with the row above. Example: with 5 rows,
            // Rise on row 2 swaps with DataKeys[1], while Fall on row 4 (the last) or Rise on row
            // 0 leaves swapHotWordId at 0.
            if (e.CommandName == "Fall")
            {
                if ((rowIndex + 1) != this.grdHotKeywords.Rows.Count)
                {
                    swapHotWordId = (int) this.grdHotKeywords.DataKeys[rowIndex + 1].Value;
                }
            }
            else if ((e.CommandName == "Rise") && (rowIndex != 0))
            {
                swapHotWordId = (int) this.grdHotKeywords.DataKeys[rowIndex - 1].Value;
            }
            // 0 marks "no neighbour", which relies on no stored keyword having id 0.
            if (swapHotWordId != 0)
            {
                StoreManager.SwapHotWordsSequence(hotWordId, swapHotWordId);
                this.BindData();
            }
        }

        private void grdHotKeywords_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int hotWordId = (int) this.grdHotKeywords.DataKeys[e.RowIndex].Value;
            StoreManager.DeleteHotKeywords(hotWordId);
            this.BindData();
        }

        /// <summary>
        /// Compares against only the same 50 keywords the grid shows, using exact case-sensitive
        /// string equality against the stored Keywords column.
        /// </summary>
        private bool IsSame(string word)
        {
            DataTable table = StoreManager.GetHotKeywords(50);
            foreach (DataRow row in table.Rows)
            {
                string keyword = row["Keywords"].ToString();
                if (word == keyword)
                {
                    return true;
                }
            }
            return false;
        }

        private void btnSubmitHotkeyword_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtHotKeywords.Text.Trim()))
            {
                if (this.IsSame(this.txtHotKeywords.Text.Trim()))
                {
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageHotKeywords", "IDS_ErrorMessage_AddSameKeywords"), false);
                }
                else
                {
                    // Stored HTML-encoded; the text box is cleared only after a successful add.
                    string keywords = Globals.HtmlEncode(this.txtHotKeywords.Text.Trim());
                    StoreManager.AddHotkeywords(keywords);
                    this.txtHotKeywords.Text = "";
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageHotKeywords", "IDS_Message_Create_Success"), true);
                    this.BindData();
                }
            }
        }

        private void BindData()
        {
            // The same limit of 50 as IsSame, so the duplicate check covers exactly the listed
            // keywords.
            this.grdHotKeywords.DataSource = StoreManager.GetHotKeywords(50);
            this.grdHotKeywords.DataBind();
        }
    }
}
