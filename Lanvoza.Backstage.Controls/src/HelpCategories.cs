/*
 * Backstage admin control for managing help categories. A grid lists the categories, and one form
 * serves both to add a new category and to edit the one selected in the grid. Add or edit mode
 * depends only on the grid's SelectedIndex: RowEditing sets it to the edited row, and CancelEdit
 * sets it back to -1 and clears the form. Between the edit click and the save postback, the
 * category id and its current icon path are kept in ViewState, where the submit handler and
 * UpdateCategory read them. Row commands toggle the footer flag or move a category, and single or
 * checked-row deletes go through ArticleManager, each followed by rebinding the grid.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Child controls are not built here but looked up by id in the skin chosen in OnInit, so every
    /// field below is null until AttachChildControls assigns it.
    /// </summary>
    [PrivilegeCheck(Resource.HelpCategories), ParseChildren(true)]
    public class HelpCategories : AdminFramedTemplatedWebControl
    {
        private GridView grdHelpCategories;
        private TextBox txtHelpCategoryName;
        private System.Web.UI.WebControls.FileUpload fileUpload;
        private TextBox txtDisplaySequence;
        private YesNoRadioButtonList radioShowFooter;
        private TextBox txtHelpCategoryDesc;
        private IButton btnSubmitHelpCategory;
        private IButton btnCancel;
        /// <summary>
        /// Deletes every row whose checkbox column is ticked, separate from the per-row delete
        /// handled by RowDeleting.
        /// </summary>
        private IButton lkbtnDeleteCheck;
        private Label lblHelpCategoryTitle;

        /// <summary>
        /// Validates with Enterprise Library validation before saving. On failure, each validation
        /// message is formatted and appended to one error text, and nothing is written. A Success
        /// status rebinds the grid so the new row appears, and any other status gives a generic
        /// error.
        /// </summary>
        private void AddNewCategory(HelpCategoryInfo category)
        {
            ValidationResults results = Validation.Validate<HelpCategoryInfo>(category);
            string message = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    message = message + Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(message, false);
            }
            else
            {
                HelpActionStatus res = ArticleManager.CreateHelpCategory(category);
                if (res == HelpActionStatus.Success)
                {
                    this.BindHelpCategory();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_Message_AddHelpCategory_Success"), true);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_ErrorMessage_UnKnowError"), false);
                }
            }
        }

        /// <summary>
        /// The grid is bound from the store only on the first request in AttachChildControls, so
        /// every handler that changes data calls this to show the change.
        /// </summary>
        private void BindHelpCategory()
        {
            IList<HelpCategoryInfo> helpCategorys = Lanvoza.Common.Article.GetHelpCategorys();
            this.grdHelpCategories.DataSource = helpCategorys;
            this.grdHelpCategories.DataBind();
        }

        /// <summary>
        /// Leaves edit mode and rebinds so the grid no longer shows a selected row.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.CancelEdit();
            this.BindHelpCategory();
        }

        /// <summary>
        /// IsCreateNew is read before anything here changes the grid selection, so it reflects the
        /// mode the form was in when it was posted. The icon path str stays empty when adding
        /// without a file.
        /// </summary>
        private void btnSubmitHelpCategory_Click(object sender, EventArgs e)
        {
            string str = string.Empty;
            HelpCategoryInfo category;
            if (this.IsCreateNew)
            {
                // If the upload throws, an error is shown and the handler returns before a
                // category is built, so nothing is saved.
                if (this.fileUpload.HasFile)
                {
                    try
                    {
                        str = HiUploader.UploadImage(this.fileUpload.PostedFile);
                    }
                    catch
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                        return;
                    }
                }
                // A null id marks the category as new. Name and description are trimmed and
                // HTML-encoded before storage, and the display sequence is parsed by SafeInt with
                // 0 as its default.
                category = new HelpCategoryInfo(null, Globals.HtmlEncode(this.txtHelpCategoryName.Text.Trim()), Globals.SafeInt(this.txtDisplaySequence.Text, 0), str, string.Empty, Globals.HtmlEncode(this.txtHelpCategoryDesc.Text.Trim()), this.radioShowFooter.SelectedValue);
                this.AddNewCategory(category);
                this.Reset();
            }
            else
            {
                // RowEditing stored the edited category's icon here. A missing entry counts as no
                // icon, so an edit without a new file keeps whatever icon the category had.
                str = (this.ViewState["CategoryIcon"] != null) ? ((string)this.ViewState["CategoryIcon"]) : string.Empty;
                if (this.fileUpload.HasFile)
                {
                    try
                    {
                        // The new icon is uploaded first, and the old one is deleted only after
                        // the category has been saved. If the upload or the save fails, the
                        // category still points to an existing file.
                        str = HiUploader.UploadImage(this.fileUpload.PostedFile);
                    }
                    catch
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                        return;
                    }
                }
                // The cast relies on RowEditing having put CategoryId in ViewState, which is how
                // edit mode is entered.
                category = new HelpCategoryInfo(new int?((int)this.ViewState["CategoryId"]), Globals.HtmlEncode(this.txtHelpCategoryName.Text.Trim()), Globals.SafeInt(this.txtDisplaySequence.Text, 0), str, string.Empty, Globals.HtmlEncode(this.txtHelpCategoryDesc.Text.Trim()), this.radioShowFooter.SelectedValue);
                this.UpdateCategory(category);
                // Clearing the selection returns the form to add mode after the save attempt,
                // whether or not it succeeded.
                this.CancelEdit();
            }
        }

        /// <summary>
        /// Setting SelectedIndex to -1 is what makes IsCreateNew true. After that, the form is
        /// blanked and the title and button are relabelled for add mode.
        /// </summary>
        private void CancelEdit()
        {
            this.grdHelpCategories.SelectedIndex = -1;
            this.Reset();
            this.DisplayControls();
        }

        /// <summary>
        /// Cancel is shown only in edit mode. The title and submit text come from global resources
        /// for the current mode, so this must run after any change to SelectedIndex for the labels
        /// to match.
        /// </summary>
        private void DisplayControls()
        {
            this.btnCancel.Visible = !this.IsCreateNew;
            if (this.IsCreateNew)
            {
                this.lblHelpCategoryTitle.Text = (string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_Label_AddHelpCategoryTitle");
                this.btnSubmitHelpCategory.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
            }
            else
            {
                this.lblHelpCategoryTitle.Text = (string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_Label_UpdateHelpCategoryTitle");
                this.btnSubmitHelpCategory.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
            }
        }

        /// <summary>
        /// The row index comes from the naming container of the control that raised the command,
        /// and the category id comes from the grid's DataKeys at that index.
        /// </summary>
        private void grdHelpCategories_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
            int key = (int)this.grdHelpCategories.DataKeys[index].Value;
            // SetYesOrNo re-reads the category from ArticleManager and stores it with IsShowFooter
            // flipped. For example, a category showing its footer is saved with the flag false.
            if (e.CommandName == "SetYesOrNo")
            {
                HelpCategoryInfo helpCategory = ArticleManager.GetHelpCategory(key);
                if (helpCategory.IsShowFooter)
                {
                    helpCategory.IsShowFooter = false;
                }
                else
                {
                    helpCategory.IsShowFooter = true;
                }
                ArticleManager.UpdateHelpCategory(helpCategory);
                this.BindHelpCategory();
            }
            else if (e.CommandName == "Fall")
            {
                // Fall passes the row's key to DESCHelpCategoryDisplaySequence and then rebinds so
                // the new order shows.
                if (index != this.grdHelpCategories.Rows.Count)
                {
                    ArticleManager.DESCHelpCategoryDisplaySequence(key);
                    this.BindHelpCategory();
                }
            }
            else if (e.CommandName == "Rise" && (index != 0))
            {
                ArticleManager.ASCHelpCategoryDisplaySequence(key);
                this.BindHelpCategory();
            }
        }

        /// <summary>
        /// Edit mode is left before the delete so the submit button no longer targets a category
        /// that may be gone. The id comes from DataKeys at the row being deleted.
        /// </summary>
        private void grdHelpCategories_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            this.CancelEdit();
            this.DisplayControls();
            if (ArticleManager.DeleteHelpCategory((int)this.grdHelpCategories.DataKeys[e.RowIndex].Value) == HelpActionStatus.Success)
            {
                if (e.RowIndex == this.grdHelpCategories.SelectedIndex)
                {
                    this.CancelEdit();
                }
                this.BindHelpCategory();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_Message_DeleteHelpCategory_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_ErrorMessage_UnKnowError"), false);
            }
        }

        /// <summary>
        /// Loads the category from ArticleManager rather than from the grid, fills the form, and
        /// stores its id and icon path in ViewState for the later save. Setting SelectedIndex to
        /// the edited row puts the form in edit mode, and DisplayControls then relabels the title
        /// and button.
        /// </summary>
        private void grdHelpCategories_RowEditing(object sender, GridViewEditEventArgs e)
        {
            HelpCategoryInfo category = ArticleManager.GetHelpCategory((int)this.grdHelpCategories.DataKeys[e.NewEditIndex].Value);
            this.txtHelpCategoryName.Text = category.Name;
            // InvariantCulture keeps the number free of culture-specific formatting in the text
            // box.
            this.txtDisplaySequence.Text = category.DisplaySequence.ToString(CultureInfo.InvariantCulture);
            this.txtHelpCategoryDesc.Text = category.Description;
            this.radioShowFooter.SelectedValue = category.IsShowFooter;
            this.ViewState["CategoryIcon"] = category.IconUrl;
            this.ViewState["CategoryId"] = category.CategoryId;
            this.grdHelpCategories.SelectedIndex = e.NewEditIndex;
            this.BindHelpCategory();
            this.DisplayControls();
        }

        /// <summary>
        /// Finds every child control by id in the loaded skin and wires the handlers. Buttons are
        /// obtained as IButton through ButtonManager.Create. DisplayControls runs on every request
        /// so the labels match the current mode.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.grdHelpCategories = (GridView)this.FindControl("grdHelpCategories");
            this.txtHelpCategoryName = (TextBox)this.FindControl("txtHelpCategoryName");
            this.fileUpload = (System.Web.UI.WebControls.FileUpload)this.FindControl("fileUpload");
            this.txtDisplaySequence = (TextBox)this.FindControl("txtDisplaySequence");
            this.radioShowFooter = (YesNoRadioButtonList)this.FindControl("radioShowFooter");
            this.txtHelpCategoryDesc = (TextBox)this.FindControl("txtHelpCategoryDesc");
            this.btnSubmitHelpCategory = ButtonManager.Create(this.FindControl("btnSubmitHelpCategory"));
            this.btnCancel = ButtonManager.Create(this.FindControl("btnCancel"));
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            this.lblHelpCategoryTitle = (Label)this.FindControl("lblHelpCategoryTitle");
            this.DisplayControls();
            this.grdHelpCategories.RowCommand += new GridViewCommandEventHandler(this.grdHelpCategories_RowCommand);
            this.grdHelpCategories.RowEditing += new GridViewEditEventHandler(this.grdHelpCategories_RowEditing);
            this.grdHelpCategories.RowDeleting += new GridViewDeleteEventHandler(this.grdHelpCategories_RowDeleting);
            this.btnSubmitHelpCategory.Click += new EventHandler(this.btnSubmitHelpCategory_Click);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            // Postbacks are not rebound here; the handlers that change data rebind themselves.
            if (!base.Page.IsPostBack)
            {
                this.BindHelpCategory();
            }
            // Registers the checkbox column's client check events against the page's form, for the
            // checked-row delete.
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        /// <summary>
        /// Collects the DataKeys value of each row whose checkboxCol box is ticked. result counts
        /// those rows and ids holds their keys.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            List<int> ids = new List<int>();
            int result = 0;
            foreach (GridViewRow row in this.grdHelpCategories.Rows)
            {
                CheckBox box = (CheckBox)row.FindControl("checkboxCol");
                if (box.Checked)
                {
                    result++;
                    int key = Convert.ToInt32(this.grdHelpCategories.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    ids.Add(key);
                }
            }
            if (result > 0)
            {
                // Edit mode is left first so the form cannot keep pointing at a category that is
                // about to be deleted.
                this.CancelEdit();
                this.DisplayControls();
                // The message reports the count returned by DeleteHelpCategorys, not the number
                // ticked. For example, with 3 rows ticked and a return of 2, the message says 2.
                int num3 = ArticleManager.DeleteHelpCategorys(ids);
                this.BindHelpCategory();
                this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_Message_DeleteHelpCategory_SuccessNum"), num3), true);
            }
            else
            {
                // With nothing ticked, nothing is deleted, and the no-choice message is shown with
                // ShowMsg's extra third argument.
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_ErrorMessage_NoChoise"), false, true);
            }
        }

        /// <summary>
        /// Chooses the skin before base.OnInit runs: the default Admin/Shop path, or SkinName when
        /// it is set.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-HelpCategories.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Sets the display sequence back to 1 and blanks name and description. The icon, footer
        /// choice and ViewState entries are left untouched.
        /// </summary>
        private void Reset()
        {
            this.txtHelpCategoryName.Text = string.Empty;
            this.txtHelpCategoryDesc.Text = string.Empty;
            this.txtDisplaySequence.Text = "1";
        }

        /// <summary>
        /// iconChanged is true when the submit handler uploaded a new file, because IconUrl then
        /// differs from the ViewState icon (null is compared as empty). If validation or the save
        /// fails, the just-uploaded file is deleted so it is not left unused. For example, with old
        /// icon a.gif and new upload b.gif, a failed save removes b.gif.
        /// </summary>
        private void UpdateCategory(HelpCategoryInfo category)
        {
            string oldIcon = (string)this.ViewState["CategoryIcon"];
            bool iconChanged = category.IconUrl != (oldIcon ?? string.Empty);
            ValidationResults results = Validation.Validate<HelpCategoryInfo>(category);
            string message = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    message = message + Formatter.FormatErrorMessage(result.Message);
                }
                if (iconChanged)
                {
                    HiUploader.DeleteImage(category.IconUrl);
                }
                this.ShowMsg(message, false);
            }
            else
            {
                HelpActionStatus res = ArticleManager.UpdateHelpCategory(category);
                if (res == HelpActionStatus.Success)
                {
                    // The null check skips the delete when no old icon was stored in ViewState.
                    if (iconChanged && (oldIcon != null))
                    {
                        HiUploader.DeleteImage(oldIcon);
                    }
                    this.BindHelpCategory();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_Message_EditHellpCategory_Success"), true);
                }
                else
                {
                    if (iconChanged)
                    {
                        HiUploader.DeleteImage(category.IconUrl);
                    }
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_ErrorMessage_UnKnowError"), false);
                }
            }
        }

        /// <summary>
        /// Add mode means there is no selected grid row (SelectedIndex below 0).
        /// </summary>
        private bool IsCreateNew
        {
            get
            {
                return (this.grdHelpCategories.SelectedIndex < 0);
            }
        }
    }
}
