/*
 * A Literal that shows the name of the article category whose id is CategoryId, looked up each
 * time it renders.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Common_ArticleClassName : Literal
    {
        protected override void Render(HtmlTextWriter writer)
        {
            ArticleCategoryInfo row = Lanvoza.Common.Article.GetArticleCategory(this.CategoryId);
            // If no category is found, Text keeps whatever value it already had.
            if (row != null)
            {
                this.Text = row.Name;
            }
            base.Render(writer);
        }
        /// <summary>
        /// 获取或设置分类编号
        /// </summary>
        public int CategoryId
        {
            get
            {
                // The id is kept in view state under the key "CategorieId" so it survives
                // postbacks; if it was never set, it reads as 0.
                if (this.ViewState["CategorieId"] != null)
                {
                    return (int)this.ViewState["CategorieId"];
                }
                return 0;
            }
            set
            {
                this.ViewState["CategorieId"] = value;
            }
        }
    }
}
