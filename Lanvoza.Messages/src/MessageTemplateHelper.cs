/*
 * Maps stored email templates onto MessageTemplate and turns a filled template into a MailMessage
 * for one recipient. GetTemplate builds on GetMessageTemplate. Messenger uses GetTemplate to find
 * a template and GetEmailTemplate to build the message it then queues.
 */
namespace Lanvoza.Messages
{
    using System.Net.Mail;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 读取消息模板（保存在邮件模板表中，按消息类型查找）并生成邮件
    /// </summary>
    public static class MessageTemplateHelper
    {
        /// <summary>
        /// 取得消息模板；没有该类型的模板时返回标题和正文为空的模板，不返回 null
        /// </summary>
        public static MessageTemplate GetMessageTemplate(string messageType)
        {
            MessageTemplate template = new MessageTemplate();
            template.MessageType = messageType;
            EmailTemplate email = Emails.GetEmailTemplet(messageType);
            // With no stored template, Name, EmailSubject and EmailBody stay null while
            // MessageType is still set.
            if (email != null)
            {
                template.Name = email.EmailDescription;
                template.EmailSubject = email.Subject;
                template.EmailBody = email.Body;
            }
            return template;
        }

        /// <summary>
        /// 取得消息模板；没有该类型的模板时返回 null
        /// </summary>
        public static MessageTemplate GetTemplate(string messageType)
        {
            MessageTemplate template = GetMessageTemplate(messageType);
            // A template with a subject but no body is still returned, and its SendEmail is then
            // false.
            if (string.IsNullOrEmpty(template.EmailSubject) && string.IsNullOrEmpty(template.EmailBody))
            {
                return null;
            }
            return template;
        }

        /// <summary>
        /// 用模板的标题和正文生成发给 emailTo 的 HTML 邮件，发件人为站点的管理员邮箱
        /// </summary>
        public static MailMessage GetEmailTemplate(MessageTemplate template, string emailTo)
        {
            if (template == null || string.IsNullOrEmpty(emailTo))
            {
                return null;
            }
            // A new EmailTemplate is built on every call, so the template passed in is not
            // changed.
            EmailTemplate email = new EmailTemplate();
            email.Subject = template.EmailSubject;
            email.Body = template.EmailBody;
            // Read from HiContext.Current, so a current context is needed; an empty admin address
            // leaves From unset here.
            string from = HiContext.Current.SiteSettings.AdminEmailAddress;
            if (!string.IsNullOrEmpty(from))
            {
                email.From = new MailAddress(from);
            }
            // The headers are filled only after subject, body and sender are in place.
            EmailQueueProvider.PopulateHeaders(email, emailTo, null, null, true);
            return email;
        }
    }
}
