/*
 * An admin control for managing help categories in a single grid and form, covering create, edit,
 * footer toggle, reordering, single and bulk delete, and the category icon. The grid's
 * SelectedIndex sets the form's mode: below zero means "add new", and a selected row means "edit
 * that row". RowEditing copies the chosen category into the form and into ViewState (CategoryId,
 * CategoryIcon), so later postbacks know which record and which old icon they are dealing with.
 * Each handler that changes data calls BindHelpCategory afterwards so the grid reflects the stored
 * state, and it calls CancelEdit when the form should go back to add mode.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using System.Collections.Generic;

namespace Lanvoza.Web.Management
{
	[PrivilegeCheck(Privilege.AddNewArticleCategory)]
    [ParseChildren(true)]
	public class HelpCategories : AdminFramedTemplatedWebControl
	{
        private GridView grdHelpCategories;
        private TextBox txtHelpCategoryName;
        private FileUpload fileUpload;
        private TextBox txtDisplaySequence;
        private YesNoRadioButtonList radioShowFooter;
        private TextBox txtHelpCategoryDesc;
        private global::Lanvoza.Web.Controls.IButton btnSubmitHelpCategory;
        private global::Lanvoza.Web.Controls.IButton btnCancel;
        private global::Lanvoza.Web.Controls.IButton lkbtnDeleteCheck;
        private Label lblHelpCategoryTitle;
        private ASPNET.WebControls.ResizeableImage imgPic;
        private Lanvoza.Web.Controls.ImageLinkButton btnPicDelete;

        /// <summary>
        /// Looks up every template child by ID and wires the handlers. DisplayControls runs before
        /// the handlers are attached, so the title, button text and icon visibility match the
        /// current mode on every request. The grid is only bound on the first request, and later
        /// rebinds come from the handlers that change data.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.grdHelpCategories = (GridView)FindControl("grdHelpCategories");
            this.txtHelpCategoryName = (TextBox)FindControl("txtHelpCategoryName");
            this.fileUpload = (FileUpload)FindControl("fileUpload");
            this.txtDisplaySequence = (TextBox)FindControl("txtDisplaySequence");
            this.radioShowFooter = (YesNoRadioButtonList)FindControl("radioShowFooter");
            this.txtHelpCategoryDesc = (TextBox)FindControl("txtHelpCategoryDesc");
            this.btnSubmitHelpCategory = ButtonManager.Create(FindControl("btnSubmitHelpCategory"));
            this.btnCancel = ButtonManager.Create(FindControl("btnCancel"));
            this.lkbtnDeleteCheck = ButtonManager.Create(FindControl("lkbtnDeleteCheck"));
            this.lblHelpCategoryTitle = (Label)FindControl("lblHelpCategoryTitle");
            this.imgPic = (ASPNET.WebControls.ResizeableImage)FindControl("imgPic");
            this.btnPicDelete =(ImageLinkButton) FindControl("btnPicDelete");

            this.DisplayControls();

            this.grdHelpCategories.RowCommand += new GridViewCommandEventHandler(this.grdHelpCategories_RowCommand);
            this.grdHelpCategories.RowEditing += new GridViewEditEventHandler(this.grdHelpCategories_RowEditing);
            this.grdHelpCategories.RowDeleting += new GridViewDeleteEventHandler(this.grdHelpCategories_RowDeleting);

            this.btnSubmitHelpCategory.Click += new EventHandler(this.btnSubmitHelpCategory_Click);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            this.btnPicDelete.Click += new EventHandler(btnPicDelete_Click);

            if (!this.Page.IsPostBack)
            {
                this.BindHelpCategory();
            }

            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Removes the icon of the category being edited. It reads CategoryId from ViewState, so it
        /// only works after RowEditing has stored one. Any error while deleting the file is
        /// swallowed, which means the record is still cleared and saved even if the file could not
        /// be removed.
        /// </summary>
        void btnPicDelete_Click(object sender, EventArgs e)
        {
            HelpCategoryInfo helpcategory = Articles.GetHelpCategory((int)ViewState["CategoryId"]);
            try
            {
                Lanvoza.SystemServices.HiUploader.DeleteImage(helpcategory.IconUrl);
            }
            catch
            { }
            helpcategory.IconUrl = imgPic.ImageUrl = string.Empty;
            // The image and delete button are only hidden, and the stored icon is only cleared,
            // when the update succeeds. A failed save leaves the form as it was.
            if (Articles.UpdateHelpCategory(helpcategory))
            {
                this.btnPicDelete.Visible = !string.IsNullOrEmpty(this.imgPic.ImageUrl);
                this.imgPic.Visible = !string.IsNullOrEmpty(this.imgPic.ImageUrl);
                ViewState["CategoryIcon"] = string.Empty;
                this.BindHelpCategory();
            }
        }

        /// <summary>
        /// Switches the form to edit mode for the clicked row, using the grid's DataKey for that
        /// row as the category ID. Name and description are HTML-decoded here because the submit
        /// handler HTML-encodes them before saving.
        /// </summary>
        private void grdHelpCategories_RowEditing(object sender, GridViewEditEventArgs e)
        {
            HelpCategoryInfo category = Articles.GetHelpCategory((int)this.grdHelpCategories.DataKeys[e.NewEditIndex].Value);

            this.txtHelpCategoryName.Text = Lanvoza.SystemServices.Globals.HtmlDecode(category.Name);
            this.txtDisplaySequence.Text = category.DisplaySequence.ToString(CultureInfo.InvariantCulture);
            this.txtHelpCategoryDesc.Text = Lanvoza.SystemServices.Globals.HtmlDecode(category.Description);
            this.radioShowFooter.SelectedValue = category.IsShowFooter;
            this.imgPic.ImageUrl = category.IconUrl;
            // Keeps the current icon path so a later save without a new upload reuses it, and so
            // UpdateCategory can tell whether the icon was replaced.
            ViewState["CategoryIcon"] =category.IconUrl;
            ViewState["CategoryId"] = category.CategoryId;
            // Setting SelectedIndex is what makes IsCreateNew false, so it has to come before
            // DisplayControls.
            this.grdHelpCategories.SelectedIndex = e.NewEditIndex;
            this.BindHelpCategory();
            this.DisplayControls();
        }

        void grdHelpCategories_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Returns the form to add mode before deleting, so the form is never left editing a
            // row that may no longer exist.
            this.CancelEdit();
            this.DisplayControls();
            bool success = Articles.DeleteHelpCategory((int)this.grdHelpCategories.DataKeys[e.RowIndex].Value);
            if (success)
            {
                if (e.RowIndex == grdHelpCategories.SelectedIndex)
                { 
                    CancelEdit(); 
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
        /// Finds the row index by walking from the clicked control up to its GridViewRow, then maps
        /// it to the category ID through DataKeys.
        /// </summary>
        private void grdHelpCategories_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
            int categoryId = (int)this.grdHelpCategories.DataKeys[index].Value;
            // Flips the stored IsShowFooter flag. For example, a category showing in the footer
            // (true) is saved as false, and the grid is rebound.
            if (e.CommandName == "SetYesOrNo")
            {
                HelpCategoryInfo hArticleCategory = Articles.GetHelpCategory(categoryId);

                if (hArticleCategory.IsShowFooter)
                {
                    hArticleCategory.IsShowFooter = false;
                }
                else
                {
                    hArticleCategory.IsShowFooter = true;
                }
                Articles.UpdateHelpCategory(hArticleCategory);
                this.BindHelpCategory();
            }
            else if (e.CommandName == "Fall")
            {
                if (index != this.grdHelpCategories.Rows.Count)
                {
                    Articles.DESCHelpCategoryDisplaySequence(categoryId);
                    this.BindHelpCategory();
                }
            }
            else if (e.CommandName == "Rise")
            {
                // The top row (index 0) cannot move up, so no call is made for it.
                if (index != 0)
                {
                    Articles.ASCHelpCategoryDisplaySequence(categoryId);
                    this.BindHelpCategory();
                }
            }
        }

        /// <summary>
        /// Collects the DataKey of every row whose "checkboxCol" checkbox is ticked and deletes
        /// them all in one call. The success message shows the count returned by
        /// DeleteHelpCategorys, which may differ from the number of boxes ticked.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            int checkedCount = 0;
            int categoryId;
            List<int> categoryList = new List<int>();
            
            foreach (GridViewRow category in grdHelpCategories.Rows)
            {
                CheckBox Chk = (CheckBox)category.FindControl("checkboxCol");
                if (Chk.Checked)
                {
                    checkedCount++;
                    categoryId = Convert.ToInt32(this.grdHelpCategories.DataKeys[category.RowIndex].Value, CultureInfo.InvariantCulture);
                    categoryList.Add(categoryId);
                }
            }
            if (checkedCount != 0)
            {
                // Leaves edit mode before the bulk delete, in case the row being edited is one of
                // those deleted.
                this.CancelEdit();
                this.DisplayControls();
                int nums=Articles.DeleteHelpCategorys(categoryList);
                this.BindHelpCategory();
                this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_Message_DeleteHelpCategory_SuccessNum"), nums), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_ErrorMessage_NoChoise"), false, true);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.CancelEdit();
            this.BindHelpCategory();
        }

        /// <summary>
        /// Saves the form. IsCreateNew (no grid row selected) decides between insert and update. In
        /// both branches a failed upload shows an error and returns before anything is written.
        /// </summary>
        private void btnSubmitHelpCategory_Click(object sender, EventArgs e)
        {
            string img=string.Empty;
            
            if (this.IsCreateNew)
            {
                if (fileUpload.HasFile)
                {
                    try
                    {
                        img = Lanvoza.SystemServices.HiUploader.UploadHelpImage(fileUpload.PostedFile);
                    }
                    catch
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                        return;
                    }
                }

                // The name and description are trimmed and HTML-encoded before storage. The
                // display sequence is parsed with SafeInt, passing 0 as the second argument.
                HelpCategoryInfo category = new HelpCategoryInfo();

                category.Name = Lanvoza.SystemServices.Globals.HtmlEncode(this.txtHelpCategoryName.Text.Trim());
                category.DisplaySequence = Lanvoza.SystemServices.Globals.SafeInt(this.txtDisplaySequence.Text, 0);
                category.IconUrl = img;
                category.Description = Lanvoza.SystemServices.Globals.HtmlEncode(this.txtHelpCategoryDesc.Text.Trim());
                category.IsShowFooter = radioShowFooter.SelectedValue;
                this.AddNewCategory(category);
                // Reset runs after the add whatever its result, so the form is cleared even when
                // creation fails.
                this.Reset();
            }
            else
            {
                // With no new file uploaded, the icon stays the one remembered by RowEditing. An
                // empty or missing ViewState value becomes an empty string.
                img = !string.IsNullOrEmpty((string)ViewState["CategoryIcon"]) ? (string)ViewState["CategoryIcon"] : string.Empty;
                if(fileUpload.HasFile)
                {
                    try
                    {
                        // The old file is deleted only after the category is saved (UpdateCategory),
                        // so a failed upload or save never loses the existing icon.
                        img = Lanvoza.SystemServices.HiUploader.UploadCategoryImage(fileUpload.PostedFile);
                    }
                    catch
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                        return;
                    }
                }

                HelpCategoryInfo category =new HelpCategoryInfo();
                category.CategoryId = (int)ViewState["CategoryId"];
                category.Name = Lanvoza.SystemServices.Globals.HtmlEncode(this.txtHelpCategoryName.Text.Trim());
                category.DisplaySequence = Lanvoza.SystemServices.Globals.SafeInt(this.txtDisplaySequence.Text, 0);
                category.IconUrl = img;
                category.Description = Lanvoza.SystemServices.Globals.HtmlEncode(this.txtHelpCategoryDesc.Text.Trim()); ;
                category.IsShowFooter = radioShowFooter.SelectedValue;
                this.UpdateCategory(category, (string)ViewState["CategoryIcon"]);
                // After the update, CancelEdit clears the grid selection, so the form returns to
                // add mode.
                this.CancelEdit();
            }
        }

        /// <summary>
        /// Inserts the category and, only on success, rebinds the grid so the new row appears.
        /// </summary>
        private void AddNewCategory(HelpCategoryInfo category)
        {

            if (Articles.CreateHelpCategory(category))
            {
                this.BindHelpCategory();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_Message_AddHelpCategory_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_ErrorMessage_UnKnowError"), false);
            }
        }

        /// <summary>
        /// Writes the edited category and tidies up icon files based on whether the icon changed. A
        /// null old icon counts as empty. For example, with old "a.png" and no upload, IconUrl is
        /// "a.png", iconChanged is false, and no file is touched. If "b.png" was uploaded, a
        /// successful save deletes "a.png" and a failed save deletes "b.png", so only the file
        /// referenced by the stored record is kept.
        /// </summary>
        private void UpdateCategory(HelpCategoryInfo category, string oldIcon)
        {
            bool iconChanged = category.IconUrl != (oldIcon ?? string.Empty);
            if (Articles.UpdateHelpCategory(category))
            {
                if (iconChanged)
                {
                    Lanvoza.SystemServices.HiUploader.DeleteImage(oldIcon);
                }
                this.imgPic.ImageUrl = null;
                this.BindHelpCategory();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_Message_EditHellpCategory_Success"), true);
            }
            else
            {
                if (iconChanged)
                {
                    Lanvoza.SystemServices.HiUploader.DeleteImage(category.IconUrl);
                }
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpCategories", "IDS_ErrorMessage_UnKnowError"), false);
            }
        }

        /// <summary>
        /// Reloads all help categories and rebinds the grid. Every handler that changes data calls
        /// this afterwards.
        /// </summary>
        private void BindHelpCategory()
        {
            IList<HelpCategoryInfo> articleCategory = Articles.GetHelpCategorys();
            this.grdHelpCategories.DataSource = articleCategory;
            this.grdHelpCategories.DataBind();
        }

        /// <summary>
        /// Syncs the form chrome with the current mode. Cancel only appears in edit mode, and the
        /// title and submit text switch between add and save resources. The icon and its delete
        /// button are shown only when imgPic has a URL.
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
            this.btnPicDelete.Visible = !string.IsNullOrEmpty(this.imgPic.ImageUrl);
            this.imgPic.Visible = !string.IsNullOrEmpty(this.imgPic.ImageUrl);
        }

        /// <summary>
        /// Clears the form fields and the icon for a fresh entry, and sets the display sequence
        /// back to "1". The footer radio button is not reset.
        /// </summary>
        private void Reset()
        {
            this.txtHelpCategoryName.Text = string.Empty;
            this.txtHelpCategoryDesc.Text = string.Empty;
            this.txtDisplaySequence.Text = "1";
            this.imgPic.ImageUrl = string.Empty;
        }

        /// <summary>
        /// True when no grid row is selected. Only RowEditing sets a selection, and CancelEdit sets
        /// it back to -1.
        /// </summary>
        private bool IsCreateNew
        {
            get { return this.grdHelpCategories.SelectedIndex < 0; }
        }

        /// <summary>
        /// Leaves edit mode. Clearing the selection first means DisplayControls, reached through
        /// this method, shows the add-mode title and button.
        /// </summary>
        private void CancelEdit()
        {
            this.grdHelpCategories.SelectedIndex = -1;
            this.Reset();
            this.DisplayControls();
        }
    }
}
