/*
 * Describes the two halves of a site message, one sent-box entry and one received-box entry, plus
 * paging queries for each box. Notices.SendMessage fills in the sender, date and read flag on both
 * halves before the provider writes them.
 */
namespace Lanvoza.Comments.Components
{
    using System;

    /// <summary>
    /// 发件箱中的一条站内短信（Lanvoza_SendedMessages）；AddresserId 为 0 表示由网店（管理员）发出，
    /// ReceiveMessageId 不为 0 时是对该条收件的回复
    /// </summary>
    public class SendMessageInfo
    {
        public long SendMessageId { get; set; }

        /// <summary>
        /// Notices.SendMessage always sets this to 0.
        /// </summary>
        public int AddresserId { get; set; }

        public int AddresseeId { get; set; }

        public string Title { get; set; }

        public string PublishContent { get; set; }

        /// <summary>
        /// Overwritten on send with one timestamp shared by all messages in the batch.
        /// </summary>
        public DateTime PublishDate { get; set; }

        /// <summary>
        /// Notices.ReplyMessage refuses a message unless this is positive.
        /// </summary>
        public long ReceiveMessageId { get; set; }
    }

    /// <summary>
    /// 收件箱中的一条站内短信（Lanvoza_ReceivedMessages）；AddresseeId 为 0 表示发给网店（管理员）
    /// </summary>
    public class ReceiveMessageInfo
    {
        public long ReceiveMessageId { get; set; }

        public int AddresserId { get; set; }

        public int AddresseeId { get; set; }

        public string Title { get; set; }

        public string PublishContent { get; set; }

        public DateTime PublishDate { get; set; }

        /// <summary>
        /// Set to false when sent; PostMessageIsRead changes it afterwards.
        /// </summary>
        public bool IsRead { get; set; }
    }

    /// <summary>
    /// 发件箱分页；UserId 为发件人，0 为网店
    /// </summary>
    public class SendedMessageQuery : Lanvoza.SystemServices.Pagination
    {
        public int UserId { get; set; }
    }

    /// <summary>
    /// 收件箱分页；LookUserId 为收件人，0 为网店
    /// </summary>
    public class ReceivedMessageQuery : Lanvoza.SystemServices.Pagination
    {
        public int LookUserId { get; set; }
    }
}
