/*
 * Carries one help article between callers and ArticleDataProvider; DeleteHelp in Articles sends a
 * fresh instance with only HelpId set.
 */
namespace Lanvoza.Comments.Components
{
    using System;

    /// <summary>
    /// 帮助（Lanvoza_Helps）；IsShowFooter 为 true 时显示在页脚
    /// </summary>
    public class HelpInfo
    {
        public int HelpId { get; set; }

        /// <summary>
        /// Refers to a HelpCategoryInfo.CategoryId; deleting that category also removes this help.
        /// </summary>
        public int CategoryId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string Content { get; set; }

        public string Meta_Description { get; set; }

        public string Meta_Keywords { get; set; }

        public DateTime AddedDate { get; set; }

        public int UserId { get; set; }

        public bool IsShowFooter { get; set; }
    }
}
