namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Net.Mail;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// The queue of emails waiting to be sent, and the email templates. The configuration entry
    /// "EmailQueueProvider" names the class that implements it.
    /// </summary>
    public abstract class EmailQueueProvider
    {
        public const string EmailQueueProviderName = "EmailQueueProvider";

        private static EmailQueueProvider defaultInstance;
        private static readonly object instanceLock = new object();

        public static EmailQueueProvider Instance()
        {
            if (defaultInstance == null)
            {
                lock (instanceLock)
                {
                    if (defaultInstance == null)
                    {
                        Provider provider = (Provider)HiConfiguration.GetConfig().Providers[EmailQueueProviderName];
                        defaultInstance = DataProviders.Invoke(provider) as EmailQueueProvider;
                    }
                }
            }
            return defaultInstance;
        }

        public abstract void QueueEmail(MailMessage message);

        /// <summary>
        /// The emails due to be sent now.
        /// </summary>
        public abstract IList<EmailTemplate> DequeueEmail();

        public abstract void DeleteQueuedEmail(Guid emailId);

        /// <summary>
        /// Puts the emails back for a later try (after failureInterval minutes); an email tried
        /// maxNumberOfTries times is dropped.
        /// </summary>
        public abstract void QueueSendingFailure(IList<Guid> list, int failureInterval, int maxNumberOfTries);

        public abstract void SaveEmailTemplet(EmailTemplate emailTemplet);

        public abstract EmailTemplate GetEmailTemplet(string emailType);

        public abstract IList<EmailTemplate> GetEmailTypes();

        /// <summary>
        /// A queued email from a row of the queue (EmailId, EmailTo, EmailCc, EmailBcc, EmailFrom,
        /// EmailSubject, EmailBody, EmailPriority, IsBodyHtml); null when it has no valid recipient.
        /// </summary>
        public static EmailTemplate PopulateEmailFromIDataReader(IDataReader reader)
        {
            EmailTemplate email = new EmailTemplate();
            email.EmailId = CoreDataProvider.ToGuid(reader["EmailId"]);
            try
            {
                PopulateHeaders(email, reader["EmailTo"] as string, reader["EmailCc"] as string, reader["EmailBcc"] as string, (reader["IsBodyHtml"] != DBNull.Value) && Convert.ToBoolean(reader["IsBodyHtml"], System.Globalization.CultureInfo.InvariantCulture));
                string from = reader["EmailFrom"] as string;
                if (!string.IsNullOrEmpty(from))
                {
                    email.From = new MailAddress(from);
                }
            }
            catch (FormatException)
            {
                return null;
            }
            if (email.To.Count == 0)
            {
                return null;
            }
            email.Subject = reader["EmailSubject"] as string;
            email.Body = reader["EmailBody"] as string;
            if (reader["EmailPriority"] != DBNull.Value)
            {
                email.Priority = (MailPriority)Convert.ToInt32(reader["EmailPriority"], System.Globalization.CultureInfo.InvariantCulture);
            }
            return email;
        }

        /// <summary>
        /// A template from a row of Lanvoza_EmailTemplet (EmailType, EmailSubject, EmailBody,
        /// EmailPriority and, when present, EmailDescription).
        /// </summary>
        public static EmailTemplate PopulateEmailTempletFromIDataReader(IDataReader reader)
        {
            EmailTemplate templet = new EmailTemplate();
            templet.EmailType = reader["EmailType"] as string;
            templet.Subject = reader["EmailSubject"] as string;
            templet.Body = reader["EmailBody"] as string;
            templet.IsBodyHtml = true;
            if (reader["EmailPriority"] != DBNull.Value)
            {
                templet.Priority = (MailPriority)Convert.ToInt32(reader["EmailPriority"], System.Globalization.CultureInfo.InvariantCulture);
            }
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (string.Equals(reader.GetName(i), "EmailDescription", StringComparison.OrdinalIgnoreCase) && !reader.IsDBNull(i))
                {
                    templet.EmailDescription = reader.GetString(i);
                }
            }
            return templet;
        }

        /// <summary>
        /// Adds the recipients (comma separated lists; null or empty adds none; an address that is not an
        /// e-mail address is left out) and sets the body format.
        /// </summary>
        public static void PopulateHeaders(MailMessage email, string to, string cc, string bcc, bool isHtml)
        {
            AddAddresses(email.To, to);
            AddAddresses(email.CC, cc);
            AddAddresses(email.Bcc, bcc);
            email.IsBodyHtml = isHtml;
        }

        private static void AddAddresses(MailAddressCollection collection, string addresses)
        {
            if (string.IsNullOrEmpty(addresses))
            {
                return;
            }
            foreach (string address in addresses.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (address.Trim().Length > 0)
                {
                    try
                    {
                        collection.Add(new MailAddress(address.Trim()));
                    }
                    catch (FormatException)
                    {
                    }
                }
            }
        }
    }
}
