/*
 * Admin control for top-level product categories: it lists them in a grid and adds or edits one at
 * a time through a form that has an icon upload and a rich-text notes editor. As in the other
 * admin forms, the grid's SelectedIndex is the mode: 0 or more means the category in that row is
 * being edited, -1 means a new one is being added. Grid commands drive editing, single and bulk
 * deletion, and moving a category up or down. Every save path validates, uploads the icon if one
 * was posted, writes through ProductCatalogManager, and then resets the form and rebinds the grid
 * from ProductCatalog.GetMainCategories.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Backstage;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Web.UI.HtmlControls;
using FredCK.FCKeditorV2;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 创建顶级分类后台用户控件
    /// </summary>
    [ParseChildren(true)]
    [Lanvoza.SystemServices.PrivilegeCheck(Resource.ProductCategories)]
    public class TopCategories : AdminFramedTemplatedWebControl
    {
        private IButton btnCanel;
        private IButton btnDeleteCheck;
        private IButton btnDeleteImage;
        private IButton btnSubmit;
        /// <summary>
        /// Table row that holds the current icon preview; it can be missing from the skin, so every
        /// use is null-checked.
        /// </summary>
        private HtmlTableRow dv_img;
        /// <summary>
        /// Its SelectedIndex marks edit mode, and its DataKeys hold the category ids the handlers
        /// use.
        /// </summary>
        private GridView grdTopCategries;
        private Literal litCategoryTitle;
        private FileUpload fileUpload;
        private FCKeditor fckNotes;
        private Common_Image imgCategory;
        private TextBox txtCategoryDisplaySequence;
        private TextBox txtCategoryName;
        private TextBox txtPageDesc;
        private TextBox txtPageKeyWords;
        private TextBox txtRewriteName;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-TopCategories.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
          	
			base.OnInit(e);

		}

        protected override void AttachChildControls()
        {
            this.litCategoryTitle = (Literal)this.FindControl("litCategoryTitle");
            this.txtCategoryName = (TextBox)this.FindControl("txtCategoryName");
            this.grdTopCategries = (GridView)this.FindControl("grdTopCategries");
            this.fileUpload = (FileUpload)this.FindControl("fileUpload");
            this.txtCategoryDisplaySequence = (TextBox)this.FindControl("txtCategoryDisplaySequence");
            this.txtPageKeyWords = (TextBox)this.FindControl("txtPageKeyWords");
            this.txtPageDesc = (TextBox)this.FindControl("txtPageDesc");
            this.fckNotes = (FCKeditor)this.FindControl("fckNotes");
            this.btnSubmit = ButtonManager.Create(this.FindControl("btnSubmit"));
            this.btnCanel = ButtonManager.Create(this.FindControl("btnCanel"));
            this.txtRewriteName = (TextBox)this.FindControl("txtRewriteName");
            this.btnDeleteCheck = ButtonManager.Create(this.FindControl("btnDeleteCheck"));

            // The icon preview image; its ImageUrl decides whether dv_img is shown.
            this.imgCategory = (Common_Image)this.FindControl("imgCategory");
            this.dv_img = (HtmlTableRow)this.FindControl("tblrCategoryImage");
            this.btnDeleteImage = ButtonManager.Create(this.FindControl("btnDeleteImage"));

            grdTopCategries.RowEditing += new GridViewEditEventHandler(grdTopCategries_RowEditing);
            grdTopCategries.RowDeleting += new GridViewDeleteEventHandler(grdTopCategries_RowDeleting);
            grdTopCategries.RowCommand += new GridViewCommandEventHandler(grdTopCategries_RowCommand);

            btnCanel.Click += new EventHandler(btnCanel_Click);
            btnSubmit.Click += new EventHandler(btnSubmit_Click);
            btnDeleteCheck.Click += new EventHandler(btnDeleteCheck_Click);
            
            // The image-delete handler is attached only when a button object comes back for
            // btnDeleteImage.
            if (btnDeleteImage != null)
            {
                btnDeleteImage.Click += new EventHandler(btnDeleteImage_Click);
            }

            // Binding only on the first request keeps the checkbox states and DataKeys restored on
            // postback, which the delete handlers read.
            if (!Page.IsPostBack)
            {
                this.BindData();

                if (dv_img != null)
                {
                    // On the first load nothing is selected, so the preview row starts hidden
                    // unless the image already has a URL.
                    dv_img.Visible = !string.IsNullOrEmpty(imgCategory.ImageUrl);
                }
            }

            CheckBoxColumn.RegisterClientCheckEvents(this.Page, base.Page.Form.ClientID);
        }

        /// <summary>
        /// Removes the icon of the category being edited and does nothing in add mode. The category
        /// is reloaded by id first; if it no longer exists, the form is reset, add mode is restored
        /// and the grid is refreshed.
        /// </summary>
        private void btnDeleteImage_Click(object sender, EventArgs e)
        {

            CategoryInfo category = null;
            if (grdTopCategries.SelectedIndex >= 0)
            {
                category = Lanvoza.Common.ProductCatalog.GetCategory((int)grdTopCategries.DataKeys[grdTopCategries.SelectedIndex].Value);
                if (category == null)
                {
                    this.ResetForm();
                    grdTopCategries.SelectedIndex = -1;
                    this.DisplayControls();
                    this.BindData();
                    return;

                }

                // If DeleteImage throws, the catch skips the line that clears IconUrl, so the
                // update below saves the category with its icon URL unchanged.
                try
                {
                    if (!string.IsNullOrEmpty(category.IconUrl))
                    {
                        HiUploader.DeleteImage(category.IconUrl);
                    }
                    category.IconUrl = string.Empty;
                }
                catch
                { }

                // The preview row is hidden only when the update succeeds; a failed update leaves
                // the page as it was.
                if (ProductCatalogManager.UpdateCategory(category) == CategoryActionStatus.Success)
                {
                    if (this.dv_img != null)
                    {
                        this.dv_img.Visible = false;
                    }
                    this.BindData();
                }
            }
            
        }

        /// <summary>
        /// 批量删除顶级分类方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteCheck_Click(object sender, EventArgs e)
        {
            // Bulk delete of checked rows. It first leaves edit mode so the form cannot keep
            // pointing at a row that is about to be removed.
            int categoryId;
            int count = 0;
            int deletedCount = 0;
            this.grdTopCategries.SelectedIndex = -1;
            this.ResetForm();
            this.DisplayControls();

            foreach (GridViewRow row in this.grdTopCategries.Rows)
            {
                // Each row is expected to hold a checkbox with the id checkboxCol.
                CheckBox box = (CheckBox)row.FindControl("checkboxCol");
                if (box.Checked)
                {
                    count++;

                    //得到数据显示的主键值
                    categoryId = (int)this.grdTopCategries.DataKeys[row.RowIndex].Value;
                    //进行database中删除
                    if (ProductCatalogManager.DeleteCategory(categoryId) == CategoryActionStatus.Success)
                    {
                        deletedCount++;
                    }
                }
            }

            // With nothing checked, only an error is shown and the grid is not rebound.
            if (count == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("TopCategories", "IDS_ErrorMessage_CheckSelected"), false);
                return;
            }
            //重新加载数据
            this.BindData();

            // A partial result counts as a failure: for example, 3 checked and 2 deleted gives 2 <
            // 3 and the forbid message. Only when all 3 are deleted is the success message shown.
            // The grid is rebound in both cases.
            if (deletedCount < count)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_DeleteForbid"), false);
                return;
            }

            ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_Success"), true);
        }

        /// <summary>
        /// 绑定页面内容
        /// </summary>
        private void BindData()
        {
            //对gridview进行数据绑定
            this.grdTopCategries.DataSource = Lanvoza.Common.ProductCatalog.GetMainCategories();
            // Rows follow the order returned by GetMainCategories; grdTopCategries_RowCommand
            // picks the neighbour to swap with from this order.
            this.grdTopCategries.DataBind();
        }

        /// <summary>
        /// Display sequence goes back to "1", the same value GetFormValues uses when the text is
        /// not a valid number.
        /// </summary>
        private void ResetForm()
        {
            this.txtCategoryName.Text = string.Empty;
            this.txtCategoryDisplaySequence.Text = "1";
            this.txtPageKeyWords.Text = string.Empty;
            this.txtPageDesc.Text = string.Empty;
            this.fckNotes.Value = string.Empty;
            this.txtRewriteName.Text = string.Empty;
            this.imgCategory.ImageUrl = string.Empty;
        }

        /// <summary>
        /// 添加/修改顶级分类触发事件(先赋值实体，后先做一些操作，最后调用管理中的方法)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubmit_Click(object sender, EventArgs e)
        {            
            // Edit mode updates the selected category; add mode builds a new one. Both paths
            // validate before any file is uploaded, so invalid input never leaves an uploaded
            // image behind.
            CategoryInfo category = null;
            if (grdTopCategries.SelectedIndex >= 0)
            {                
                //实例化CategoryInfo实体对象
                category = Lanvoza.Common.ProductCatalog.GetCategory((int)grdTopCategries.DataKeys[grdTopCategries.SelectedIndex].Value);
                if (category == null)
                {
                    // The selected category no longer exists, so the control falls back to add
                    // mode and refreshes the list instead of saving.
                    this.ResetForm();
                    grdTopCategries.SelectedIndex = -1;
                    this.DisplayControls();
                    this.BindData();
                    return;
                }

             

                //得到界面上全部数据并将数据赋值给category的相应属性
                this.GetFormValues(category);
                //如果效验未通过返回
                if (!this.Validate(category))
                {
                    return;
                }

                
                
                // With no file posted, the existing IconUrl is kept.
                if (fileUpload.HasFile)
                {
                    //上传文件
                    try
                    {
                        // The new image is uploaded before the old one is deleted. If UploadImage
                        // throws, IconUrl is never reassigned and the old file stays in place. If
                        // only DeleteImage throws, the new URL is already set. Either way the
                        // category is still saved below.
                        string oldIconUrl = category.IconUrl;
                        category.IconUrl = HiUploader.UploadImage(fileUpload.PostedFile);
                        if (!string.IsNullOrEmpty(oldIconUrl))
                        {
                            HiUploader.DeleteImage(oldIconUrl);
                        }
                    }
                    catch
                    {
                    }
                }

                //对修改顶级分类进行处理
                if (ProductCatalogManager.UpdateCategory(category) == CategoryActionStatus.Success)
                {
                    // Successful update: clear the form, leave edit mode, then rebind so the grid
                    // shows the new values.
                    this.ResetForm();
                    grdTopCategries.SelectedIndex = -1;
                    DisplayControls();
                    this.BindData();
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProductCategory", "IDS_Message_Success"), true);
                    return;                    
                }
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProductCategory", "IDS_ErrorMessage_UnKnowError"), false);
                
            }
            else
            {
                // Add path, taken when no row is selected; a failed upload is ignored and the
                // category is added without an icon.
                category = new CategoryInfo();
                this.GetFormValues(category);
                if (!this.Validate(category))
                {
                    return;
                }

                if (this.fileUpload.HasFile)
                {
                    try
                    {
                        category.IconUrl = HiUploader.UploadImage(fileUpload.PostedFile);
                    }
                    catch
                    {
                    }
                }
                //添加顶级分类
                if (ProductCatalogManager.AddCategory(category) == CategoryActionStatus.Success)
                {
                    // SelectedIndex is already -1 here, so the title and button text stay in add
                    // mode without calling DisplayControls.
                    this.ResetForm();
                    this.BindData();
                    
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddProductCategory", "IDS_Message_AddProductCategory_Success"), true);
                    return;
                    
                }
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddProductCategory", "IDS_ErrorMessage_AddProductCategory_UnKnowError"), false);
            }
        }

        private void grdTopCategries_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The row index comes from the naming container of the clicked control. GridView
            // raises RowCommand for every command, including Edit and Delete; for those neither
            // branch sets bottomid, so nothing is swapped.
            int index = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
            int topid = (int)this.grdTopCategries.DataKeys[index].Value;
            int bottomid = 0;

            // "Fall" swaps with the next row and "Rise" with the previous one. At the ends there
            // is no neighbour: for example, Rise on row 0 leaves bottomid at 0 and nothing
            // changes.
            if (e.CommandName == "Fall")
            {
                if (index < (this.grdTopCategries.Rows.Count - 1))
                {
                    bottomid = (int)this.grdTopCategries.DataKeys[index + 1].Value;
                }
                
            }
            else if ((e.CommandName == "Rise") && (index > 0))
            {
                bottomid = (int)this.grdTopCategries.DataKeys[index-1].Value;
            }

            // A bottomid of 0 or less is treated as "no neighbour", so no swap is made and the
            // grid is not rebound.
            if (bottomid>0)
            {
                ProductCatalogManager.SwapCategorySequence(topid, bottomid);
                this.BindData();
            }
        }
        /// <summary>
        /// 效验方法
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        private bool Validate(CategoryInfo category)
        {
            string msg = string.Empty;

            // Uses the Enterprise Library validator; all failure messages are formatted, joined
            // into one string and shown once, and the caller stops before saving.
            ValidationResults results = Validation.Validate<CategoryInfo>(category);
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    msg += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(msg, false);
                return false;
            }
            return true;
        }

        private void GetFormValues(CategoryInfo category)
        {
            // Name and meta fields are HTML-encoded, and grdTopCategries_RowEditing decodes them
            // again. Notes come from the rich editor and go through StripScriptTags instead of
            // HtmlEncode; the rewrite name is stored as typed.
            category.Name = Globals.HtmlEncode(this.txtCategoryName.Text);
            // 1 is passed as the fallback for display-sequence text that is not a valid number.
            category.DisplaySequence = Globals.SafeInt(this.txtCategoryDisplaySequence.Text, 1);
            category.Meta_Keywords = Globals.HtmlEncode(this.txtPageKeyWords.Text);
            category.Meta_Description = Globals.HtmlEncode(this.txtPageDesc.Text);
            category.Notes = Globals.StripScriptTags(fckNotes.Value);
            category.RewriteName = this.txtRewriteName.Text;
            // Each category this control saves gets a null parent, which keeps it at the top
            // level.
            category.ParentCategoryId = null;
        }

        /// <summary>
        /// 清空控件上面的数据方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCanel_Click(object sender, EventArgs e)
        {
            // Only resets the form and leaves edit mode; nothing is saved or rebound.
            this.ResetForm();
            this.grdTopCategries.SelectedIndex = -1;
            this.DisplayControls();
        }

        private void grdTopCategries_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

            // The status from DeleteCategory selects the message: success, child categories,
            // associated products, or unknown error. Only success clears the form and rebinds.
            CategoryActionStatus sUcceeded = ProductCatalogManager.DeleteCategory((int)grdTopCategries.DataKeys[e.RowIndex].Value);
      
            if (sUcceeded == CategoryActionStatus.Success)
            {
                // After the delete, the category is looked up by the same key; if a record with an
                // IconUrl comes back, that image file is deleted.
                CategoryInfo info = ProductCatalog.GetCategory((int)grdTopCategries.DataKeys[e.RowIndex].Value);
                if ((info != null) && !string.IsNullOrEmpty(info.IconUrl))
                {
                    HiUploader.DeleteImage(info.IconUrl);
                }

                this.ResetForm();
                grdTopCategries.SelectedIndex = -1;
                DisplayControls();
                this.BindData();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_Success"), true);
                return;
                
            }
            else if (sUcceeded == CategoryActionStatus.TopCategoryHasChildCategories)
            {
                // A category that still has children cannot be deleted; the form and grid are left
                // as they were.
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_DeleteForbid"), false, true);
                return;
            }
            else if (sUcceeded == CategoryActionStatus.AssociatedProducts)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_DeleteForbidProducts"), false, true);
                return;
            }
            else 
            { 
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_UnKnowError"), false); 
                return; 
            }
        }

        private void grdTopCategries_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // If the category cannot be found, nothing changes and the control stays in its
            // current mode.
            CategoryInfo category = ProductCatalog.GetCategory((int)grdTopCategries.DataKeys[e.NewEditIndex].Value);

            if (category != null)
            {
                // Fields that GetFormValues HTML-encodes are decoded here so the user edits the
                // original text; notes and rewrite name are loaded as stored.
                this.txtCategoryName.Text = Lanvoza.SystemServices.Globals.HtmlDecode(category.Name);

                // Uses the invariant culture so the number parses back the same way in
                // GetFormValues.
                this.txtCategoryDisplaySequence.Text = category.DisplaySequence.ToString(CultureInfo.InvariantCulture);

                this.txtPageKeyWords.Text = Lanvoza.SystemServices.Globals.HtmlDecode(category.Meta_Keywords);

                this.txtPageDesc.Text = Lanvoza.SystemServices.Globals.HtmlDecode(category.Meta_Description);

                this.fckNotes.Value = category.Notes;

                this.txtRewriteName.Text = category.RewriteName;

                this.imgCategory.ImageUrl = category.IconUrl;

                if (dv_img != null)
                {
                    if (!string.IsNullOrEmpty(imgCategory.ImageUrl))
                    {
                        dv_img.Visible = true;
                    }
                    else
                    {
                        dv_img.Visible = false;
                    }
                }

                // SelectedIndex is set only after the form is filled, and before DisplayControls
                // reads it to switch to edit titles; EditIndex is never set, so the row stays
                // read-only.
                this.grdTopCategries.SelectedIndex = e.NewEditIndex;
                this.DisplayControls();
            }

           
        }

        /// <summary>
        /// 显示控件
        /// </summary>
        private void DisplayControls()
        {
            // The mode is read straight from SelectedIndex: 0 or more shows the edit title and
            // Save, -1 shows the add title and Add.
            if (this.grdTopCategries.SelectedIndex >= 0)
            {
                this.litCategoryTitle.Text = (string)HttpContext.GetGlobalResourceObject("TopCategories", "IDS_FromField_litUpdateTopCategory"); //编辑顶级分类
                this.btnSubmit.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save"); //保存
            }
            else
            {
                this.litCategoryTitle.Text = (string)HttpContext.GetGlobalResourceObject("TopCategories", "IDS_FromField_litAddTopCategory"); //添加顶级分类
                this.btnSubmit.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add"); //添加
            }
        }
    }
}
