/*
 * Saves a new product category from the category form view, which needs the AddProductCategories
 * privilege. When a parent is chosen, the handler first checks how deep the parent is. It then
 * fills any blank notes and a zero type from the parent, uploads an icon if one was posted, and
 * calls ProductCatalog.AddCategory. The form is reset only after a successful save.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;


namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.AddProductCategories)]
    [ParseChildren(true)]

    public class AddProductCategory : AdminFramedTemplatedWebControl
    {
        private IButton btnSaveCategory;
        private ProductCategoryView addProductCategory;

        protected override void AttachChildControls()
        {
            this.btnSaveCategory = ButtonManager.Create(this.FindControl("btnSaveCategory"));
            this.addProductCategory = (ProductCategoryView)this.FindControl("addProductCategory");
            this.btnSaveCategory.Click += new EventHandler(this.btnSaveCategory_Click);
        }

        private void btnSaveCategory_Click(object sender, EventArgs e)
        {
            CategoryInfo category = this.addProductCategory.Item;
            // A category without a parent skips the depth check and the inheritance steps, and
            // keeps its own notes and type as entered.
            if (category.ParentCategoryId != null)
            {
                CategoryInfo parentCategory = ProductCatalog.GetCategory(category.ParentCategoryId.Value);
                // A missing parent gets the same depth message as a parent that is too deep. For
                // example, a parent at depth 4 is accepted, while one at depth 5 or more is
                // rejected and the limit 5 is put into the message.
                if (parentCategory == null || parentCategory.Depth >= 5)
                {
                    ShowMsg(string.Format(HttpContext.GetGlobalResourceObject("AddProductCategory", "IDS_ErrorMessage_DepthOutofSize") as string, 5), false);
                    return;
                }

                // Each of Notes1 to Notes5 is inherited on its own, only when the child's value is
                // null or empty. Notes the user typed are kept.
                if (string.IsNullOrEmpty(category.Notes1))
                {
                    category.Notes1 = parentCategory.Notes1;
                }

                if (string.IsNullOrEmpty(category.Notes2))
                {
                    category.Notes2 = parentCategory.Notes2;
                }

                if (string.IsNullOrEmpty(category.Notes3))
                {
                    category.Notes3 = parentCategory.Notes3;
                }

                if (string.IsNullOrEmpty(category.Notes4))
                {
                    category.Notes4 = parentCategory.Notes4;
                }

                if (string.IsNullOrEmpty(category.Notes5))
                {
                    category.Notes5 = parentCategory.Notes5;
                }

                // A TypeId of 0 is treated as "not chosen", so the child takes the parent's type.
                if (category.TypeId == 0)
                {
                    category.TypeId = parentCategory.TypeId;
                }
            }

            // The upload comes after the depth check, so a category rejected for depth never
            // uploads an icon. A failed upload returns before AddCategory is called.
            if (addProductCategory.ImageFile.HasFile)
            {
                try
                {
                    category.IconUrl = HiUploader.UploadCategoryImage(addProductCategory.ImageFile.PostedFile);
                }
                catch
                {
                    ShowMsg(HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage") as string, false);
                    return;
                }
            }

            CategoryActionStatus categoryAction = ProductCatalog.AddCategory(category);
            if (categoryAction == CategoryActionStatus.Success)
            {
                ShowMsg(HttpContext.GetGlobalResourceObject("AddProductCategory", "IDS_Message_AddProductCategory_Success") as string, true);
                // The form is cleared only on success. After a failure the user's input stays on
                // the form so it can be corrected.
                addProductCategory.Reset();
            }
            else
            {
                ShowMsg(HttpContext.GetGlobalResourceObject("AddProductCategory", "IDS_ErrorMessage_AddProductCategory_UnKnowError") as string, false);
            }
        }
    }
}
