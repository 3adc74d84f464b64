/*
 * Carries one article category; Articles hands it to ArticleDataProvider to create or update it,
 * and for a delete fills only CategoryId on a fresh instance.
 */
namespace Lanvoza.Comments.Components
{
    /// <summary>
    /// 文章分类（Lanvoza_ArticleCategories）
    /// </summary>
    public class ArticleCategoryInfo
    {
        public int CategoryId { get; set; }

        public string Name { get; set; }

        public int DisplaySequence { get; set; }

        public string IconUrl { get; set; }

        public string Description { get; set; }
    }
}
