/*
 * Runs as a scheduled job that takes the queued emails and sends each one through an SmtpClient
 * built from the site settings. Each email that was sent is deleted from the queue. The ids of the
 * ones that failed go back to the queue in one call, with the retry limits read from the job node.
 * The throttle counts only successful sends.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Net;
    using System.Net.Mail;
    using System.Xml;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// Sends the queued emails through the site's SMTP server (SiteSettings Smtp*), at most
    /// EmailThrottle per run (all when 0). A sent email leaves the queue; one that fails is tried
    /// again after failureInterval minutes, at most maxNumberOfTries times (attributes of the job's
    /// node, 15 and 5 when absent). Nothing is sent while the site's email is switched off.
    /// </summary>
    public class EmailJob : IJob
    {
        public void Execute(XmlNode node)
        {
            // The settings are read once, so every email in this run uses the same server,
            // credentials, throttle and sender.
            SiteSettings settings = HiContext.Current.SiteSettings;
            // Returning here leaves the queue untouched, so the emails wait until sending is
            // switched on and a server is set.
            if (!settings.EmailEnabled || string.IsNullOrEmpty(settings.SmtpServer))
            {
                return;
            }
            EmailQueueProvider queue = EmailQueueProvider.Instance();
            IList<EmailTemplate> emails = queue.DequeueEmail();
            if (emails.Count == 0)
            {
                return;
            }
            int failureInterval = ReadInt(node, "failureInterval", 15);
            int maxNumberOfTries = ReadInt(node, "maxNumberOfTries", 5);
            List<Guid> failures = new List<Guid>();
            SmtpClient client = new SmtpClient(settings.SmtpServer, settings.SmtpPortNumber);
            client.EnableSsl = settings.SmtpEnableSsl;
            if (!string.IsNullOrEmpty(settings.SmtpServerUserName))
            {
                // The password is stored encrypted in the settings and is decrypted only for the
                // credential. Without a user name the client sends no credentials.
                client.Credentials = new NetworkCredential(settings.SmtpServerUserName, Cryptographer.DecryptSymmetric(settings.SmtpServerPassword));
            }
            int sent = 0;
            foreach (EmailTemplate email in emails)
            {
                // Only successful sends count. With EmailThrottle 3, two failures followed by
                // three successes make five attempts before the break. Emails after the break are
                // neither deleted nor marked as failed, so they stay queued for a later run.
                if (settings.EmailThrottle > 0 && sent >= settings.EmailThrottle)
                {
                    break;
                }
                try
                {
                    // An email without a sender takes the admin address. If that is empty too,
                    // From stays null, Send throws InvalidOperationException, and the handler
                    // below records the email as a failure.
                    if (email.From == null && !string.IsNullOrEmpty(settings.AdminEmailAddress))
                    {
                        email.From = new MailAddress(settings.AdminEmailAddress);
                    }
                    client.Send(email);
                    // Deletion only follows a Send that returned, so an email whose Send throws is
                    // never removed.
                    queue.DeleteQueuedEmail(email.EmailId);
                    sent++;
                }
                catch (SmtpException)
                {
                    failures.Add(email.EmailId);
                }
                catch (InvalidOperationException)
                {
                    failures.Add(email.EmailId);
                }
            }
            if (failures.Count > 0)
            {
                // All failures are reported together after the loop, and only when there are any.
                queue.QueueSendingFailure(failures, failureInterval, maxNumberOfTries);
            }
        }

        /// <summary>
        /// Returns the attribute parsed as an invariant-culture integer. It returns the default
        /// when the node is null, the attribute is absent or its text is not an integer: for
        /// failureInterval, "10" gives 10 and "ten" gives 15.
        /// </summary>
        private static int ReadInt(XmlNode node, string name, int defaultValue)
        {
            XmlAttribute attribute = (node == null) ? null : node.Attributes[name];
            int value;
            if (attribute != null && int.TryParse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }
    }
}
