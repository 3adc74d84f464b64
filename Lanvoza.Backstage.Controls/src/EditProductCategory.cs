/*
 * Edits a product category through a ProductCategoryView. On the first request the categoryId
 * query string is searched and the first match is put into the view; a missing parameter throws
 * ResourceNotFoundException. On save, the stored category is read again, a fixed set of editable
 * fields is copied onto it from the view's Item, and empty notes are filled from the parent. The
 * record is then validated, its icon is replaced if a file was posted, and it is passed to
 * ProductCatalogManager.UpdateCategory. After a successful update the view's category list is
 * rebound with the parent id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.ADMIN_Category, ResourceOperation.Edit)]
    public class EditProductCategory : AdminFramedTemplatedWebControl
    {
        private IButton btnSaveCategory;
        private ProductCategoryView editProductCategory;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = @"Admin/ProductCatalog/Skin-EditProductCategory.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            btnSaveCategory = ButtonManager.Create(FindControl("btnSaveCategory"));
            editProductCategory = (ProductCategoryView)FindControl("editProductCategory");
            btnSaveCategory.Click += new EventHandler(btnSaveCategory_Click);
            if (!Page.IsPostBack)
            {
                if (Page.Request.QueryString["categoryId"] != null)
                {
                    int categoryId;
                    // A categoryId that is present but not an integer loads nothing and raises no
                    // error.
                    if (int.TryParse(Page.Request.QueryString["categoryId"], out categoryId))
                    {
                        CategoryQuery query = new CategoryQuery(null, categoryId);
                        // Only the first entry of the search result is used.
                        CategoryInfo category = ProductCatalog.SearchCategories(query, CategorySearchType.Default)[0];
                        editProductCategory.Item = category;
                    }
                }
                else
                {
                    throw new ResourceNotFoundException();
                }
            }
        }

        private void btnSaveCategory_Click(object sender, EventArgs e)
        {
            CategoryInfo category = editProductCategory.Item;
            // int.Parse throws on a non-numeric categoryId and ArgumentNullException when the
            // parameter is missing.
            CategoryInfo data = ProductCatalog.GetCategory(int.Parse(Page.Request.QueryString["categoryId"]));
            if (data == null)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProductCategory", "IDS_ErrorMessage_UnKnowError"), false);
                return;
            }
            // Only these nine fields come from the form; the parent id, icon URL and any other
            // fields keep their stored values.
            data.Name = category.Name;
            data.DisplaySequence = category.DisplaySequence;
            data.DisplayHotsale = category.DisplayHotsale;
            data.DisplayLatest = category.DisplayLatest;
            data.DisplayRecommend = category.DisplayRecommend;
            data.DisplaySpecial = category.DisplaySpecial;
            data.Meta_Keywords = category.Meta_Keywords;
            data.Meta_Description = category.Meta_Description;
            data.Notes = category.Notes;

            // Empty notes are inherited from the parent category. This path reads
            // ParentCategoryId.Value, so it runs only when a parent id is set.
            if (string.IsNullOrEmpty(data.Notes) && data.ParentCategoryId.HasValue)
            {
                // If the parent cannot be found, the notes stay empty.
                CategoryInfo parentCat = ProductCatalog.GetCategory(data.ParentCategoryId.Value);
                if (parentCat != null)
                    data.Notes = parentCat.Notes;
            }


            string message = string.Empty;
            // Validation runs on the merged record, after parent notes have been filled in.
            Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<CategoryInfo>(data);
            if (!results.IsValid)
            {
                foreach (Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResult result in results)
                {
                    message += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(message, false);
                return;
            }

            // The old icon is deleted only after the new URL is assigned. The empty catch lets the
            // save continue whatever fails: a throwing upload leaves IconUrl unchanged, and a
            // throwing delete keeps the new URL.
            if (editProductCategory.ImageFile.HasFile)
            {
                try
                {
                    string oldIconUrl = data.IconUrl;
                    data.IconUrl = HiUploader.UploadImage(editProductCategory.ImageFile.PostedFile);
                    HiUploader.DeleteImage(oldIconUrl);
                }
                catch { }
            }
            // Success shows a message and rebinds, CannotUpdateParent has its own message, and
            // every other status shows the unknown-error message.
            CategoryActionStatus status = ProductCatalogManager.UpdateCategory(data);
            if (status == CategoryActionStatus.Success)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProductCategory", "IDS_Message_Success"), true);
                // The view's category list is rebound with the saved category's parent id.
                editProductCategory.ReBindCategories(data.ParentCategoryId);
            }
            else if (status == CategoryActionStatus.CannotUpdateParent)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProductCategory", "IDS_ErrorMessage_UpdateParentError"), false, true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProductCategory", "IDS_ErrorMessage_UnKnowError"), false);
            }
        }
    }
}
