namespace Lanvoza.Messages
{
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

        /// <summary>
        /// 把邮件放入发送队列；站点未启用邮件或邮件没有收件人时不放入，返回 false
        /// </summary>
        public static bool EnqueuEmail(MailMessage email, SiteSettings settings)
        {
            if (email == null || email.To.Count == 0 || settings == null || !settings.EnableEmail)
            {
                return false;
            }
            if (email.From == null && !string.IsNullOrEmpty(settings.AdminEmailAddress))
            {
                email.From = new MailAddress(settings.AdminEmailAddress);
            }
            EmailQueueProvider.Instance().QueueEmail(email);
            return true;
        }
    }
}
