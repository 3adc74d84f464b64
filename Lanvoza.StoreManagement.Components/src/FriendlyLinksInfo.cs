/*
 * One friendly-link row filled by PopulateFriendlyLink. StoreManager forces IsMemberCreated to
 * false and UserId to 0 on create and update, so every link it writes belongs to the store itself.
 */
namespace Lanvoza.StoreManagement.Components
{
    /// <summary>
    /// 友情链接（Lanvoza_FriendlyLinks）；IsMemberCreated 为 true 时是代理商 UserId 自己站点的链接
    /// </summary>
    public class FriendlyLinksInfo
    {
        /// <summary>
        /// Nullable so that a link object can exist before it has a database id; FriendlyLinkDelete
        /// fills in only this property.
        /// </summary>
        public int? LinkId { get; set; }

        public string ImageUrl { get; set; }

        public string LinkUrl { get; set; }

        public string Title { get; set; }

        public bool Visible { get; set; }

        public int DisplaySequence { get; set; }

        public bool IsMemberCreated { get; set; }

        public int UserId { get; set; }
    }
}
