/*
 * A Literal that writes the name of an article category, looked up by CategoryId at render time.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Comments.Components;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_ArticleClassName : Literal
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // The lookup runs on every render; if no category is found, Text keeps whatever value
            // it already had.
            ArticleCategoryInfo articleCategory = Articles.GetArticleCategory(this.CategoryId);
            if (articleCategory != null)
            {
                this.Text = articleCategory.Name;
            }
            base.Render(writer);
        }

        public int CategoryId
        {
            get
            {
                // The id is kept in view state under the key "CategorieId", so it survives
                // postbacks; an unset id reads as 0.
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
