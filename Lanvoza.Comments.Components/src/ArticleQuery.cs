/*
 * A filter object for article and help list queries. The data provider adds each property that has
 * a value as an AND condition, next to the paging and sort values it inherits.
 */
namespace Lanvoza.Comments.Components
{
    using System;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 文章（或帮助）查询条件：分类、标题关键字、发布时间范围；为空的条件不参与查询
    /// </summary>
    public class ArticleQuery : Pagination
    {
        public int? CategoryId { get; set; }

        public string Keywords { get; set; }

        public DateTime? StartArticleTime { get; set; }

        public DateTime? EndArticleTime { get; set; }
    }
}
