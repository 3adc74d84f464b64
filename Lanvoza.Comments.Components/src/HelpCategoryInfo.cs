/*
 * Holds one help category; Articles.CreateHelpCategory and UpdateHelpCategory force
 * IsMemberCreated to false, while DeleteHelpCategory fills only CategoryId.
 */
namespace Lanvoza.Comments.Components
{
    /// <summary>
    /// 帮助分类（Lanvoza_HelpCategories）；IsMemberCreated 为 true 时是代理商 UserId 自己建的分类
    /// </summary>
    public class HelpCategoryInfo
    {
        /// <summary>
        /// Nullable so an unsaved category can exist without an id.
        /// </summary>
        public int? CategoryId { get; set; }

        public string Name { get; set; }

        public int DisplaySequence { get; set; }

        public string IconUrl { get; set; }

        public string IndexChar { get; set; }

        public string Description { get; set; }

        public bool IsShowFooter { get; set; }

        public bool IsMemberCreated { get; set; }

        public int UserId { get; set; }
    }
}
