/*
 * Static entry point for email templates and the outgoing mail queue, all backed by
 * EmailQueueProvider.Instance(). EnqueuEmail only stores a message for later sending.
 * SendTestEmail instead sends at once through its own SmtpClient and never touches the queue.
 */
namespace Lanvoza.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Mail;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 邮件：模板读取和放入发送队列（由发送任务从队列中取出发送）
    /// </summary>
    public static class Emails
    {
        public static EmailTemplate GetEmailTemplet(string emailType)
        {
            return EmailQueueProvider.Instance().GetEmailTemplet(emailType);
        }

        public static IList<EmailTemplate> GetEmailTypes()
        {
            return EmailQueueProvider.Instance().GetEmailTypes();
        }

        public static void SaveEmailTemplet(EmailTemplate emailTemplet)
        {
            EmailQueueProvider.Instance().SaveEmailTemplet(emailTemplet);
        }

        /// <summary>
        /// 按当前站点的设置把邮件放入发送队列
        /// </summary>
        public static bool EnqueuEmail(MailMessage email)
        {
            // Reads the settings from HiContext.Current, so a current context is required; the
            // two-argument overload does all the checks.
            return Emails.EnqueuEmail(email, HiContext.Current.SiteSettings);
        }

        /// <summary>
        /// 把邮件放入发送队列；站点未启用邮件或邮件没有收件人时不放入，返回 false
        /// </summary>
        public static bool EnqueuEmail(MailMessage email, SiteSettings settings)
        {
            // Every guard returns before anything is queued, so a disabled site or a message with
            // no To address leaves nothing behind.
            if (email == null || email.To.Count == 0 || settings == null || !settings.EnableEmail)
            {
                return false;
            }
            // A sender already set on the message is kept. Otherwise the admin address is used,
            // and if that is empty too the message is queued without a From.
            if (email.From == null && !string.IsNullOrEmpty(settings.AdminEmailAddress))
            {
                email.From = new MailAddress(settings.AdminEmailAddress);
            }
            // Reached only after all guards pass, which is why the method can return true
            // unconditionally right after.
            EmailQueueProvider.Instance().QueueEmail(email);
            return true;
        }

        /// <summary>
        /// 用给定的 SMTP 设置立即发送一封测试邮件；发送失败时返回 false
        /// </summary>
        public static bool SendTestEmail(MailMessage email, string smtpServer, int port, string userName, string password, bool enableSsl)
        {
            if (email == null || string.IsNullOrEmpty(smtpServer))
            {
                return false;
            }
            try
            {
                // Any exception from building the client, authenticating or sending ends in the
                // catch below and is returned as false.
                SmtpClient client = new SmtpClient(smtpServer, port);
                client.EnableSsl = enableSsl;
                // Without a user name no credentials are set and the client sends unauthenticated;
                // the password is ignored in that case.
                if (!string.IsNullOrEmpty(userName))
                {
                    client.Credentials = new NetworkCredential(userName, password);
                }
                client.Send(email);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
