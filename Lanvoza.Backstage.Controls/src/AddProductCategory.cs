/*
 * Admin page control for adding a product category, guarded by a create privilege check on the
 * AddCategory resource. The Save button takes the category from the embedded ProductCategoryView,
 * checks its parent and the parent's depth, runs Enterprise Library validation on the
 * CategoryInfo, uploads an optional icon and then calls ProductCatalogManager.AddCategory,
 * reporting the outcome through ShowMsg.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// 添加商品分类页面
	/// </summary>
	[ParseChildren(true), PrivilegeCheck(Resource.AddCategory, ResourceOperation.Create)]
	public class AddProductCategory : AdminFramedTemplatedWebControl
	{
		protected override void OnInit(EventArgs e)
		{

            if (null == this.SkinName)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-AddProductCategory.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

			base.OnInit(e);

		}

		private IButton btnSaveCategory;
		private ProductCategoryView addProductCategory;

        /// <summary>
        /// 绑定子控件
        /// </summary>
        protected override void AttachChildControls()
		{
			this.btnSaveCategory = ButtonManager.Create(this.FindControl("btnSaveCategory"));
			this.addProductCategory = (ProductCategoryView)this.FindControl("addProductCategory");
			this.btnSaveCategory.Click += new EventHandler(this.btnSaveCategory_Click);
		}

        /// <summary>
        /// 保存分类
        /// </summary>
        private void btnSaveCategory_Click(object sender, EventArgs e)
        {
            CategoryInfo category = this.addProductCategory.Item;

            #region 验证数据
            // A parent is required, so this page never adds a root-level category.
            if (!category.ParentCategoryId.HasValue)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddProductCategory", "IDS_ErrorMessage_ParentCategoryRequired"), false);
                return;
            }
            CategoryInfo info2 = ProductCatalog.GetCategory(category.ParentCategoryId.Value);
            // A parent that is not found or whose Depth is already 5 or more is rejected: a parent
            // of depth 4 is accepted, one of depth 5 is not, and the same 5 is the number shown in
            // the message.
            if ((info2 == null) || (info2.Depth >= 5))
            {
                this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("AddProductCategory", "IDS_ErrorMessage_DepthOutofSize"), 5),false);
                return;
            }
            // Empty notes are taken from the parent before validation, so the inherited text is
            // what gets validated and saved.
            if (string.IsNullOrEmpty(category.Notes))
            {
                category.Notes = info2.Notes;
            }
            #endregion

            string message = string.Empty;
            ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<CategoryInfo>(category);
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    // Every failed rule adds its formatted message, so all problems are shown
                    // together.
                    message = message + Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(message, false);
            }
            else
            {
                // 分类的新图标
                if (this.addProductCategory.ImageFile.HasFile)
                {
                    // An upload failure is swallowed and the category is still added, without a
                    // new icon URL.
                    try
                    {
                        category.IconUrl = HiUploader.UploadImage(this.addProductCategory.ImageFile.PostedFile);
                    }
                    catch { }
                }
                CategoryActionStatus status = ProductCatalogManager.AddCategory(category);
                if (status == CategoryActionStatus.Success)
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddProductCategory", "IDS_Message_AddProductCategory_Success"),true);
                    // After success the form is cleared and the category list is rebound with the
                    // parent id, ready for another entry.
                    this.addProductCategory.Reset();
                    this.addProductCategory.ReBindCategories(category.ParentCategoryId);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddProductCategory", "IDS_ErrorMessage_AddProductCategory_UnKnowError"), false);
                }
            }
        }
	}

}
