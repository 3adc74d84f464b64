/*
 * Selects how Articles.GetArticleList picks categories; only Category makes it parse classId,
 * while New passes an empty category list.
 */
namespace Lanvoza.Comments.Components
{
    /// <summary>
    /// 前台文章列表的取法：指定分类中的文章，或者全部分类中最新发布的文章
    /// </summary>
    public enum ArticleShowType
    {
        Category = 0,
        New = 1
    }
}
