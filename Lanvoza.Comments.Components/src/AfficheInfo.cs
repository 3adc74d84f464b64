/*
 * Holds one announcement as plain settable properties; Notices passes the whole object to
 * ArticleDataProvider to create or update it, and reads it back the same way.
 */
namespace Lanvoza.Comments.Components
{
    using System;

    /// <summary>
    /// 公告（Lanvoza_Affiche）；UserId 为发布者，代理商的公告只在其自己的站点显示
    /// </summary>
    public class AfficheInfo
    {
        public int AfficheId { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        public DateTime AddedDate { get; set; }

        public int UserId { get; set; }
    }
}
