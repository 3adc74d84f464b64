/*
 * Collects a product type, auction type and category, then redirects to a URL formatted under the
 * admin_AddCommandProduct key from those three values. btnNext_Click rejects a missing type or
 * category, and any category that still has subcategories. LoadFrom reads the pType, aType and cId
 * query values back into the controls through the three public properties. These are the same keys
 * AddProductForm copies into its literals.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Validator;


namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 添加商品分类选择器。
    /// </summary>
    [ParseChildren(true)]
    public partial class CategorySelectorForProduct : AdminFramedTemplatedWebControl
    {
        private Lanvoza.Web.Controls.ProductTypeRadioButtonList radlProductTypes;
        private AuctionTypeRadioButtonList radlAuctionTypes;
        private Lanvoza.Web.Controls.ProductCategoriesDropDownList dropCategories;
        private Lanvoza.Web.Controls.IButton btnNext;
        private ValidateTarget validateTargetCategorie;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                //用 common 索引内置皮肤文件
                this.ExternalSkinFileName = "Admin/ProductCatalog/View/View-CategoryForm.ascx";
            }
            else
            {
                //按名称使用指定的皮肤文件
                ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {

            // Both checks append to one string, so a missing type and a missing category yield two
            // formatted messages shown together by one ShowMsg.
            string errorMsg = string.Empty;

            if (radlProductTypes.SelectedItem == null)
                errorMsg += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("CategorySelectorForProduct", "IDS_ErrorMessage_ProductTypeRequired"));

            if (dropCategories.SelectedValue == null)
                errorMsg += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("CategorySelectorForProduct", "IDS_ErrorMessage_CategoryRequired"));

            if (!string.IsNullOrEmpty(errorMsg))
            {
                ShowMsg(errorMsg, false);
                return;
            }

            //
            // 如果有当前分类有子分类时也不允许发布商品
            //
            if (ProductCatalog.GetSubCategoriesCount((int)dropCategories.SelectedValue) > 0)
            {
                // Reached when the selected category has one or more subcategories; products can
                // only be added to a category with none.
                ShowMsg((string)HttpContext.GetGlobalResourceObject("CategorySelectorForProduct", "IDS_ErrorMessage_CategroyLast"), false);
                return;
            }

            // The values are passed in the order product type, auction type, category ID;
            // Response.Redirect then ends this response.
            string redirectUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_AddCommandProduct",
                                (int)radlProductTypes.SelectedValue,
                                (int)radlAuctionTypes.SelectedValue,
                                dropCategories.SelectedValue.Value);
            HttpContext.Current.Response.Redirect(redirectUrl);
        }

        /// <summary>
        /// These properties read and write the child controls directly, so they work only once
        /// those fields refer to the skin's controls.
        /// </summary>
        public ProductType ProductType
        {
            get
            {
                return radlProductTypes.SelectedValue;
            }
            set
            {
                radlProductTypes.SelectedValue = value;
            }
        }

        public AuctionType AuctionType {
            get { return radlAuctionTypes.SelectedValue; }
            set { radlAuctionTypes.SelectedValue = value; }
        }

        public int? CategoryId {
            get { return dropCategories.SelectedValue; }
            set { dropCategories.SelectedValue = value; }
        }

        /// <summary>
        /// 传入设置给控件
        /// </summary>
        public void LoadFrom()
        {
            if (Page.Request.QueryString["pType"] != null)
            {
                int pType = Globals.SafeInt(Page.Request.QueryString["pType"], 0);
                // Only positive values are applied, so pType=0 leaves the current selection
                // unchanged; the same holds for aType below.
                if (pType > 0)
                    ProductType = (ProductType)pType;
            }

            if (Page.Request.QueryString["aType"] != null)
            {
                int aType = Globals.SafeInt(Page.Request.QueryString["aType"], 0);
                if (aType > 0)
                    AuctionType = (AuctionType)aType;
            }

            // Unlike the two types, cId is applied whenever the key is present, so cId=0 sets
            // CategoryId to 0.
            if (Page.Request.QueryString["cId"] != null)
                CategoryId = Globals.SafeInt(Page.Request.QueryString["cId"], 0);

        }

    }
}
