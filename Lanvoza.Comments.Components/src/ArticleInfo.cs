/*
 * Carries one article between callers and ArticleDataProvider; Articles passes the whole object to
 * create or update it, while DeleteArticle sends a fresh instance with only ArticleId set, so
 * every other property keeps its default.
 */
namespace Lanvoza.Comments.Components
{
    using System;

    /// <summary>
    /// 文章（Lanvoza_Articles）
    /// </summary>
    public class ArticleInfo
    {
        public int ArticleId { get; set; }

        public int CategoryId { get; set; }

        public string CategoryName { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string Content { get; set; }

        public string IconUrl { get; set; }

        public string Meta_Description { get; set; }

        public string Meta_Keywords { get; set; }

        public DateTime AddedDate { get; set; }

        public int UserId { get; set; }
    }
}
