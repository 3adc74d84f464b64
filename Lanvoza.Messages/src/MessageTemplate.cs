/*
 * Holds one message type's email subject and body as read from the template store, plus a send
 * flag derived from the body.
 */
namespace Lanvoza.Messages
{
    /// <summary>
    /// 消息模板：一种消息类型（如 "OrderShipping"）的邮件标题和正文
    /// </summary>
    public class MessageTemplate
    {
        public string MessageType { get; set; }

        public string Name { get; set; }

        public string EmailSubject { get; set; }

        public string EmailBody { get; set; }

        /// <summary>
        /// 是否发送邮件：模板有正文时为 true
        /// </summary>
        public bool SendEmail
        {
            // A subject alone does not count; only a non-empty body makes this true.
            get { return !string.IsNullOrEmpty(this.EmailBody); }
        }
    }
}
