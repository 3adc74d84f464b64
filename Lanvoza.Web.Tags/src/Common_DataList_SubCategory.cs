/*
 * Templated control that shows one category heading and its child categories. The page sets
 * CategoryId and, optionally, MaxNum. When child controls are attached, the control finds its
 * DataList and heading link in the skin. On a first request BindList fills the heading from the
 * category and binds the child list, trimmed to MaxNum when one is given.
 */
using Lanvoza.Commodities.Components;
using Lanvoza.Web.Controls;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    [ParseChildren(true)]
    public class Common_DataList_SubCategory : AscxTemplatedWebControl
    {
        private int categoryId;
        private int? maxNum;

        private DataList dlSubCategory;
        private HyperLink hlkCategoryName;

        public int CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        public int? MaxNum
        {
            get { return maxNum; }
            set { maxNum = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_DataList_SubCategory.ascx";
            }
            base.OnInit(e);
        }
        
        protected override void AttachChildControls()
        {
            dlSubCategory = (DataList)this.FindControl("dlSubCategory");
            hlkCategoryName = (HyperLink)this.FindControl("hlkCategoryName");

            if (!this.Page.IsPostBack)
            {
                BindList();
            }
        }

        private void BindList()
        {
            CategoryInfo category = ProductCatalog.GetCategory(CategoryId);
            // When the category is not found, the heading link keeps whatever text and URL the
            // skin gave it.
            if (category != null)
            {
                hlkCategoryName.Text = category.Name;
                hlkCategoryName.NavigateUrl = Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("subCategory", CategoryId);
            }

            var categories = ProductCatalog.SearchCategories(CategoryId, null);
            
            // A null MaxNum binds every child. A zero or negative MaxNum matches neither branch,
            // so the list is not bound at all.
            if (MaxNum == null)
            {
                dlSubCategory.DataSource = categories;
                dlSubCategory.DataBind();
            }
            else if (MaxNum > 0 && MaxNum != null)
            {
                // Keeps the smaller of MaxNum and the list size and drops items from the end. For
                // example, 8 children with MaxNum 5 loses the last 3, while MaxNum 10 loses none.
                int shownCount = MaxNum.Value < categories.Count ? MaxNum.Value : categories.Count;

                while (categories.Count > shownCount)
                {
                    categories.RemoveAt(categories.Count - 1);
                }
                dlSubCategory.DataSource = categories;
                dlSubCategory.DataBind();
            }
        }
    }

}
