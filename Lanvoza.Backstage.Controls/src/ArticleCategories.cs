/*
 * Manages article categories on one admin page: a grid lists the main categories, and a single
 * form below it both adds a new category and edits the selected one. The form's mode is held only
 * by the grid's SelectedIndex. A value of -1 means create, and a row index means edit that row's
 * category; IsCreateNew, DisplayControl and CanelEdit all read or reset it. Grid row commands move
 * a category up or down, delete it, or load it into the form, and each change ends by rebinding
 * the grid from Article.GetMainArticleCategories. Icon images go through HiUploader, and an old or
 * unused file is deleted only once the outcome of the database change is known.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheck(Resource.Article_Category)]
    [ParseChildren(true)]
    public class ArticleCategories : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// These fields are filled in AttachChildControls from the controls with the same ids in
        /// the skin file. If the skin lacks a control, its field stays null and the first use of it
        /// throws.
        /// </summary>
        private TextBox txtArticleCategoryiesName;
        private FileUpload fileUpload;
        private TextBox txtDisplaySequence;
        private TextBox txtArticleCategoryiesDesc;
        private IButton btnSubmitArticleCategory;
        private IButton btnCancel;
        private Label lblAddArticleCategoryiesTitle;
        private CustomGridView grdArticleCategories;

        protected override void OnInit(EventArgs e)
        {
            // The skin path must be set before base.OnInit runs. A SkinName given by the page
            // replaces the default skin file.
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-ArticleCategories.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.txtArticleCategoryiesName = (TextBox)this.FindControl("txtArticleCategoryiesName");
            this.fileUpload = (FileUpload)this.FindControl("fileUpload");
            this.txtDisplaySequence = (TextBox)this.FindControl("txtDisplaySequence");
            this.txtArticleCategoryiesDesc = (TextBox)this.FindControl("txtArticleCategoryiesDesc");
            this.btnSubmitArticleCategory = ButtonManager.Create(this.FindControl("btnSubmitArticleCategory"));
            this.btnCancel = ButtonManager.Create(this.FindControl("btnCancel"));
            this.grdArticleCategories = (CustomGridView)this.FindControl("grdArticleCategories");
            this.lblAddArticleCategoryiesTitle = (Label)this.FindControl("lblAddArticleCategoryiesTitle");
            // Cancel starts hidden; DisplayControl shows it only while a row is being edited.
            this.btnCancel.Visible = false;
            // Handlers are attached on every request, postbacks included, because ASP.NET keeps no
            // event subscriptions between requests.
            this.btnSubmitArticleCategory.Click += new EventHandler(this.btnSubmitArticleCategory_Click);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.grdArticleCategories.RowEditing += new GridViewEditEventHandler(this.grdArticleCategories_RowEditing);
            this.grdArticleCategories.RowDeleting += new GridViewDeleteEventHandler(this.grdArticleCategories_RowDeleting);
            this.grdArticleCategories.RowCommand += new GridViewCommandEventHandler(this.grdArticleCategories_RowCommand);
            // The grid is bound only on first load. Postbacks render it from view state, and each
            // handler that changes data rebinds it.
            if (!base.Page.IsPostBack)
            {
                this.BindArticleCategory();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.CanelEdit();
        }

        /// <summary>
        /// Handles both form modes. With no row selected, it builds a new category from the form.
        /// Otherwise it updates the category behind the selected row's data key.
        /// </summary>
        private void btnSubmitArticleCategory_Click(object sender, EventArgs e)
        {
            string iconUrl = string.Empty;
            if (this.IsCreateNew)
            {
                if (this.fileUpload.HasFile)
                {
                    try
                    {
                        iconUrl = HiUploader.UploadImage(this.fileUpload.PostedFile);
                    }
                    catch
                    {
                        // Any exception from the upload ends the submit with the upload error
                        // message, and nothing is saved.
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                        return;
                    }
                }

                // Name and description are HTML-encoded before storing, and RowEditing decodes
                // them when loading them back. The display sequence is parsed with 0 passed as its
                // default. The icon URL stays empty when no file was posted.
                ArticleCategoryInfo category = new ArticleCategoryInfo(Globals.HtmlEncode(this.txtArticleCategoryiesName.Text.Trim()), Globals.SafeInt(this.txtDisplaySequence.Text, 0), iconUrl, Globals.HtmlEncode(this.txtArticleCategoryiesDesc.Text.Trim()));
                this.AddNewCategory(category);
            }
            else
            {
                // RowEditing set SelectedIndex, so the data key at that index is the id of the
                // category being edited.
                int categoryId = (int)this.grdArticleCategories.DataKeys[this.grdArticleCategories.SelectedIndex].Value;
                ArticleCategoryInfo categoryInfo = Article.GetArticleCategory(categoryId);
                // If the category no longer exists, nothing is saved and the form stays in edit
                // mode.
                if (categoryInfo == null)
                {
                    return;
                }

                // The current icon URL is kept so the old file can be removed after the new one is
                // stored.
                string oldFile = categoryInfo.IconUrl;
                string newFile = null;
                if (this.fileUpload.HasFile)
                {
                    try
                    {
                        // The new image is uploaded first, so a failed upload keeps the existing
                        // icon. The old file is deleted only once the update has been stored.
                        newFile = HiUploader.UploadImage(this.fileUpload.PostedFile);
                        categoryInfo.IconUrl = newFile;
                    }
                    catch
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                        return;
                    }
                }
                categoryInfo.Name = Globals.HtmlEncode(this.txtArticleCategoryiesName.Text.Trim());
                categoryInfo.DisplaySequence = Globals.SafeInt(this.txtDisplaySequence.Text, 0);
                categoryInfo.Description = Globals.HtmlEncode(this.txtArticleCategoryiesDesc.Text.Trim());
                this.UpdateCategory(categoryInfo);
                // UpdateCategory reports failure only through a message, not a return value.
                // Re-reading the record is how this handler learns whether the new icon URL was
                // actually saved.
                if (!string.IsNullOrEmpty(newFile))
                {
                    ArticleCategoryInfo stored = Article.GetArticleCategory(categoryId);
                    if ((stored != null) && (stored.IconUrl == newFile))
                    {
                        // The update took effect, so the previous file is now unreferenced. A
                        // category that had no icon has nothing to delete.
                        if (!string.IsNullOrEmpty(oldFile))
                            HiUploader.DeleteImage(oldFile);
                    }
                    else
                    {
                        // Validation or the update failed, so the freshly uploaded file is
                        // referenced by nothing and is removed.
                        HiUploader.DeleteImage(newFile);
                    }
                }
                // Reached after both a successful and a failed update. The form returns to create
                // mode and the typed values are cleared.
                this.CanelEdit();
            }
        }

        /// <summary>
        /// True only while no grid row is selected. RowEditing sets a row index and CanelEdit sets
        /// -1.
        /// </summary>
        private bool IsCreateNew
        {
            get
            {
                return this.grdArticleCategories.SelectedIndex < 0;
            }
        }

        /// <summary>
        /// Validates the category through the Enterprise Library validation attributes on
        /// ArticleCategoryInfo, joining every formatted failure message into one message. The form
        /// is cleared only on success, so after a failure the typed values stay for correction.
        /// </summary>
        private void AddNewCategory(ArticleCategoryInfo category)
        {
            ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate(category);
            string destStr = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    destStr = destStr + Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(destStr, false);
            }
            else
            {
                ArticleActionStatus status = ArticleManager.CreateArticleCategory(category);
                if (status == ArticleActionStatus.Success)
                {
                    this.Reset();
                    this.DisplayControl();
                    this.BindArticleCategory();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Message_AddArticleCategory_Ok"), true);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_ErrorMessage_UnKnowError"), false);
                }
            }
        }

        /// <summary>
        /// GridView also raises RowCommand for Edit and Delete commands. Those leave
        /// targetDisplaySequence at 0 and fall through to their own handlers. Example with three
        /// rows: Fall on row 0 takes the data key of row 1, while Fall on row 2 or Rise on row 0
        /// finds no neighbour and swaps nothing.
        /// </summary>
        private void grdArticleCategories_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The clicked button's naming container is its GridViewRow, which gives the row index.
            int index = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
            int categoryId = (int)this.grdArticleCategories.DataKeys[index].Value;
            int targetDisplaySequence = 0;
            if (e.CommandName == "Fall")
            {
                if (index < (this.grdArticleCategories.Rows.Count - 1))
                {
                    targetDisplaySequence = (int)this.grdArticleCategories.DataKeys[index + 1].Value;
                }
            }
            else if ((e.CommandName == "Rise") && (index > 0))
            {
                targetDisplaySequence = (int)this.grdArticleCategories.DataKeys[index - 1].Value;
            }

            // A zero value marks a missing neighbour or a command other than Rise or Fall, so no
            // swap is made.
            if (targetDisplaySequence > 0)
            {
                // Rebinding reorders the rows, so a kept SelectedIndex could point at a different
                // category. The edit is dropped first.
                this.CanelEdit();
                ArticleManager.SwapCategorySequence(categoryId, targetDisplaySequence);
                this.BindArticleCategory();
            }
        }

        /// <summary>
        /// Uses the same validation as AddNewCategory. On success it only rebinds and shows a
        /// message, leaving the form's mode to the caller. A CategoryEmpty status gets its own
        /// message, separate from other failures.
        /// </summary>
        private void UpdateCategory(ArticleCategoryInfo category)
        {
            ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate(category);
            string destStr = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    destStr = destStr + Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(destStr, false);
            }
            else
            {
                ArticleActionStatus status = ArticleManager.UpdateArticleCategory(category);
                if (status == ArticleActionStatus.Success)
                {
                    this.BindArticleCategory();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Message_EditArticleCategory_Ok"), true);
                }
                else if (status == ArticleActionStatus.CategoryEmpty)
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_ErrorMessage_UpdateError"), false);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_ErrorMessage_UnKnowError"), false);
                }
            }
        }

        private void BindArticleCategory()
        {
            this.grdArticleCategories.DataSource = Article.GetMainArticleCategories();
            this.grdArticleCategories.DataBind();
        }

        /// <summary>
        /// The edit is cancelled first because deleting a row shifts the indices that SelectedIndex
        /// refers to.
        /// </summary>
        private void grdArticleCategories_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            this.CanelEdit();
            ArticleActionStatus status = ArticleActionStatus.UnknownError;
            int categoryId = (int)this.grdArticleCategories.DataKeys[e.RowIndex].Value;
            // The category is read before it is deleted so its icon URL is still known afterwards.
            ArticleCategoryInfo categoryInfo = Article.GetArticleCategory(categoryId);
            status = ArticleManager.DeleteArticleCategory(categoryId);
            if (status == ArticleActionStatus.Success)
            {
                // The icon file is removed only when the database delete succeeded. The grid is
                // rebound in both cases.
                HiUploader.DeleteImage(categoryInfo.IconUrl);
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Message_DeleteArticleCategory_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_ErrorMessage_AddArticleCategory_UnKnowError"), false);
            }
            this.BindArticleCategory();
        }

        /// <summary>
        /// Loads the row's category into the form, decoding the HTML that submit encoded. Setting
        /// SelectedIndex switches the form to edit mode. If the category is missing, nothing
        /// changes.
        /// </summary>
        private void grdArticleCategories_RowEditing(object sender, GridViewEditEventArgs e)
        {
            ArticleCategoryInfo articleCategory = Article.GetArticleCategory((int)this.grdArticleCategories.DataKeys[e.NewEditIndex].Value);
            if (articleCategory != null)
            {
                this.txtArticleCategoryiesName.Text = Globals.HtmlDecode(articleCategory.Name);
                // Invariant culture keeps the number in the same form that SafeInt parses back on
                // submit.
                this.txtDisplaySequence.Text = articleCategory.DisplaySequence.ToString(CultureInfo.InvariantCulture);
                this.txtArticleCategoryiesDesc.Text = Globals.HtmlDecode(articleCategory.Description);
                this.grdArticleCategories.SelectedIndex = e.NewEditIndex;
                this.DisplayControl();
            }
        }

        private void Reset()
        {
            this.txtArticleCategoryiesName.Text = string.Empty;
            this.txtArticleCategoryiesDesc.Text = string.Empty;
            // After a reset the display sequence defaults to 1 rather than empty.
            this.txtDisplaySequence.Text = "1";
        }

        private void CanelEdit()
        {
            this.Reset();
            this.grdArticleCategories.SelectedIndex = -1;
            this.DisplayControl();
        }

        /// <summary>
        /// Must follow every change to SelectedIndex. The label and button keep their texts in view
        /// state, so they would otherwise show the previous request's mode.
        /// </summary>
        private void DisplayControl()
        {
            this.btnCancel.Visible = !this.IsCreateNew;
            if (this.IsCreateNew)
            {
                this.lblAddArticleCategoryiesTitle.Text = (string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Label_AddArticleCategoryiesTitle");
                this.btnSubmitArticleCategory.Text = (string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Button_AddArticleCategory");
            }
            else
            {
                this.lblAddArticleCategoryiesTitle.Text = (string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Label_EditArticleCategoryTitle");
                this.btnSubmitArticleCategory.Text = (string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Button_EditArticleCategory");
            }
        }
    }
}
