/*
 * Manages the hot search keywords in a CustomGridView: adding, inline editing, deleting one row or
 * all checked rows, and moving a row up or down. Each row's keyword id comes from the grid's
 * DataKeys, so every handler works by row index against the keys saved with the grid. Each change
 * ends with BindData reloading the list.
 */
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
namespace Lanvoza.Backstage.Controls
{
    public class ManageHotKeywords : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdHotKeywords;
        private IButton btnSubmitHotkeyword;
        private IButton btnCancel;
        private TextBox txtHotKeywords;
        private IButton lkbDelectCheck;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/Shop/Skin-ManageHotKeywords.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            grdHotKeywords = (CustomGridView)FindControl("grdHotKeywords");
            btnSubmitHotkeyword = ButtonManager.Create(FindControl("btnSubmitHotkeyword"));
            btnCancel = ButtonManager.Create(FindControl("btnCancel"));
            lkbDelectCheck = ButtonManager.Create(FindControl("lkbDelectCheck"));
            txtHotKeywords = (TextBox)FindControl("txtHotKeywords");
            btnSubmitHotkeyword.Click += this.btnSubmitHotkeyword_Click;
            lkbDelectCheck.Click += this.lkbDelectCheck_Click;

            this.grdHotKeywords.RowDeleting += this.grdHotKeywords_RowDeleting;
            this.grdHotKeywords.RowCommand += this.grdHotKeywords_RowCommand;
            this.grdHotKeywords.RowEditing += this.grdHotKeywords_RowEditing;
            this.grdHotKeywords.RowUpdating += this.grdHotKeywords_RowUpdating;
            this.grdHotKeywords.RowCancelingEdit += this.grdHotKeywords_RowCancelingEdit;
            // Binding only on the first GET keeps the DataKeys from view state on postbacks, and
            // the handlers below read those keys.
            if (!Page.IsPostBack)
            {
                this.BindData();
            }

            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }
        /// <summary>
        /// Deletes by id every row whose checkbox exists and is ticked; rows without the checkbox
        /// are skipped. The list is rebound only when at least one row was deleted.
        /// </summary>
        void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            int count = 0;

            foreach (GridViewRow row in this.grdHotKeywords.Rows)
            {
                var cbxChecked = (CheckBox)row.FindControl("checkboxCol");
                if (cbxChecked != null && cbxChecked.Checked)
                {
                    int keywordId = (int)grdHotKeywords.DataKeys[row.RowIndex].Value;
                    ProductCatalogManager.DeleteHotKeywords(keywordId);
                    count++;
                }
            }
            if (count > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageHotKeywords", "IDS_Message_Delete_Success"), true);
                this.BindData();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageHotKeywords", "IDS_ErrorMessage_Delete_Select"), true);
            }
        }

        private void grdHotKeywords_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            this.grdHotKeywords.EditIndex = -1;
            this.BindData();
        }

        private void grdHotKeywords_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // Update the values.
            int keywordId = (int)grdHotKeywords.DataKeys[e.RowIndex].Value;
            // The new text comes from the txtKeyword box of the row being edited, trimmed.
            var txtKeyword = (TextBox)this.grdHotKeywords.Rows[e.RowIndex].FindControl("txtKeyword");
            ProductCatalogManager.UpdateHotWords(keywordId, txtKeyword.Text.Trim());
            // Resetting EditIndex to -1 returns the row to display mode before rebinding.
            this.grdHotKeywords.EditIndex = -1;
            this.BindData();
        }

        private void grdHotKeywords_RowEditing(object sender, GridViewEditEventArgs e)
        {
            this.grdHotKeywords.EditIndex = e.NewEditIndex;
            this.BindData();
        }

        /// <summary>
        /// Handles the Rise and Fall commands by swapping the row's sequence with its neighbour's.
        /// For ids [5, 8, 2] in row order, Fall on row 1 swaps 8 with 2 and Rise on row 1 swaps 8
        /// with 5. Rise on row 0 or Fall on row 2 leaves withKeywordsId at 0, so nothing changes.
        /// </summary>
        private void grdHotKeywords_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The clicked control's naming container is its GridViewRow, whose index selects the
            // entry in DataKeys.
            int rowindex = ((GridViewRow)((Control)(e.CommandSource)).NamingContainer).RowIndex;
            int id = (int)grdHotKeywords.DataKeys[rowindex].Value;
            int withKeywordsId = 0;
            if (e.CommandName == "Fall")
            {
                if (rowindex != grdHotKeywords.Rows.Count - 1)
                {
                    withKeywordsId = (int)grdHotKeywords.DataKeys[rowindex + 1].Value;
                }
            }
            else if (e.CommandName == "Rise")
            {
                if (rowindex != 0)
                    withKeywordsId = (int)grdHotKeywords.DataKeys[rowindex - 1].Value;
            }

            // Zero marks no neighbour. Any other command name, such as the grid's own edit or
            // delete commands, also leaves it at 0, and the handler ends here without action.
            if (withKeywordsId != 0)
            {
                ProductCatalogManager.SwapHotWordsSequence(id, withKeywordsId);
                BindData();
            }
        }

        private void grdHotKeywords_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int id = (int)grdHotKeywords.DataKeys[e.RowIndex].Value;
            ProductCatalogManager.DeleteHotKeywords(id);
            BindData();
        }

        private void btnSubmitHotkeyword_Click(object sender, EventArgs e)
        {
            // Blank input returns without a message; otherwise the trimmed keyword is HTML-encoded
            // before it is stored.
            if (string.IsNullOrEmpty(txtHotKeywords.Text.Trim()))
            {
                return;
            }
            string hotkeyword = Globals.HtmlEncode(txtHotKeywords.Text.Trim());
            Lanvoza.Common.ProductCatalog.AddHotkeywords(hotkeyword);
            ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageHotKeywords", "IDS_Message_Create_Success"), true);
            BindData();
        }
        private void BindData()
        {
            this.grdHotKeywords.DataSource = Common.ProductCatalog.GetHotKeywords(50);
            this.grdHotKeywords.DataBind();
        }
    }
}
