/*
 * Shows one product category for editing and saves the changes back. On the first request
 * AttachChildControls loads the category into the view control; on every request it reads the id
 * and wires the save button. When save is clicked, the handler reads the edited values through the
 * view's Item and copies them onto a freshly fetched stored record. It then fills empty notes from
 * the parent, replaces the icon if a file was posted, and calls UpdateCategory. Finally it shows a
 * message for the returned status.
 */
using System;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Edits one category's details and icon; the category id comes from the "categoryId" query
    /// string.
    /// </summary>
    [PrivilegeCheck(Privilege.EditCategory), ParseChildren(true)]
    public class EditProductCategory : AdminFramedTemplatedWebControl
    {
        private IButton btnSaveCategory;
        /// <summary>
        /// Set on every request from the "categoryId" query string; it is 0 when that value is
        /// missing or not an integer.
        /// </summary>
        private int categoryId;
        private ProductCategoryView editProductCategory;

        protected override void AttachChildControls()
        {
            this.categoryId = Globals.SafeInt(base.Page.Request.QueryString["categoryId"], 0);
            this.btnSaveCategory = ButtonManager.Create(this.FindControl("btnSaveCategory"));
            this.editProductCategory = (ProductCategoryView)this.FindControl("editProductCategory");
            // Event handlers do not persist between requests, so the handler is wired on each one,
            // postbacks included; without it a save click would do nothing.
            this.btnSaveCategory.Click += new EventHandler(this.btnSaveCategory_Click);
            // Binding only on the first request stops a postback from replacing what the user
            // typed before the click handler reads it.
            if (!base.Page.IsPostBack)
            {
                this.editProductCategory.Item = ProductCatalog.GetCategory(this.categoryId);
            }
        }

        private void btnSaveCategory_Click(object sender, EventArgs e)
        {
            // The form values are copied onto the stored category so fields the form does not
            // edit, such as the parent, keep their values.
            CategoryInfo category = this.editProductCategory.Item;
            // The stored record is fetched again on each save, so Item above supplies only the
            // edited values and the stored record supplies everything else.
            CategoryInfo item = ProductCatalog.GetCategory(int.Parse(base.Page.Request.QueryString["categoryId"]));
            // If no stored category is found, the unknown-error message is shown and nothing is
            // saved.
            if (item == null)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProductCategory", "IDS_ErrorMessage_UnKnowError"), false);
            }
            else
            {
                item.Name = category.Name;
                item.RewriteName = category.RewriteName;
                item.DisplayHotsale = category.DisplayHotsale;
                item.DisplayLatest = category.DisplayLatest;
                item.DisplayRecommend = category.DisplayRecommend;
                item.DisplaySpecial = category.DisplaySpecial;
                item.Meta_Keywords = category.Meta_Keywords;
                item.Title = category.Title;
                item.Meta_Description = category.Meta_Description;
                item.Notes1 = category.Notes1;
                item.Notes2 = category.Notes2;
                item.Notes3 = category.Notes3;
                item.Notes4 = category.Notes4;
                item.Notes5 = category.Notes5;
                // IconUrl is not copied from the form; it changes only through the upload below.
                item.TypeId = category.TypeId;
                // Empty Notes1 to Notes5 fields inherit the parent category's text, e.g. an empty
                // Notes2 takes the parent's Notes2.
                CategoryInfo parentCategory = item.ParentCategoryId.HasValue ? ProductCatalog.GetCategory(item.ParentCategoryId.Value) : null;
                if (parentCategory != null)
                {
                    if (string.IsNullOrEmpty(item.Notes1))
                    {
                        item.Notes1 = parentCategory.Notes1;
                    }
                    if (string.IsNullOrEmpty(item.Notes2))
                    {
                        item.Notes2 = parentCategory.Notes2;
                    }
                    if (string.IsNullOrEmpty(item.Notes3))
                    {
                        item.Notes3 = parentCategory.Notes3;
                    }
                    if (string.IsNullOrEmpty(item.Notes4))
                    {
                        item.Notes4 = parentCategory.Notes4;
                    }
                    if (string.IsNullOrEmpty(item.Notes5))
                    {
                        item.Notes5 = parentCategory.Notes5;
                    }
                }
                // Without a posted file, IconUrl keeps its stored value.
                if (this.editProductCategory.ImageFile.HasFile)
                {
                    try
                    {
                        // Uploads the new icon file before deleting the old one; on failure
                        // nothing is saved.
                        string newIconUrl = HiUploader.UploadCategoryImage(this.editProductCategory.ImageFile.PostedFile);
                        HiUploader.DeleteImage(item.IconUrl);
                        item.IconUrl = newIconUrl;
                    }
                    catch
                    {
                        // The return skips UpdateCategory, so every other edit from this click is
                        // lost as well; for example, a renamed category keeps its old name.
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                        return;
                    }
                }
                // The form is rebound only on Success; both failure branches leave the posted
                // values on the page.
                CategoryActionStatus status = ProductCatalog.UpdateCategory(item);
                if (status == CategoryActionStatus.Success)
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProductCategory", "IDS_Message_Success"), true);
                    // Refreshes the form with the saved values, including any inherited notes and
                    // the new icon.
                    this.editProductCategory.BindCategoryInfo(item);
                }
                else if (status == CategoryActionStatus.UpdateParentError)
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProductCategory", "IDS_ErrorMessage_UpdateParentError"), false, true);
                }
                else
                {
                    // Any status other than the two checked above lands here.
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProductCategory", "IDS_ErrorMessage_UnKnowError"), false);
                }
            }
        }
    }
}
