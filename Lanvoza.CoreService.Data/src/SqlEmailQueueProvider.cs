/*
 * Stores outgoing mail in a SQL Server queue and reads it back, through stored procedures run via
 * Enterprise Library's Database, and reads and updates email templates with parameterized SQL
 * text. QueueEmail writes one message and DequeueEmail returns the queued rows as EmailTemplate
 * objects. DeleteQueuedEmail removes a queued row by id, and QueueSendingFailure hands failed ids
 * back to a procedure together with a retry interval and a try limit. Every method resolves the
 * database again from the configured provider name, so no connection or command is kept between
 * calls.
 */
namespace Lanvoza.CoreService.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Net.Mail;
    using System.Xml.Serialization;

    using Lanvoza.SystemServices;

    using Microsoft.Practices.EnterpriseLibrary.Data;

    public class SqlEmailQueueProvider : EmailQueueProvider
    {
        /// <summary>
        /// Named entry in the Enterprise Library data configuration; DatabaseFactory.CreateDatabase
        /// resolves it on every call.
        /// </summary>
        private string providerName;
        private ProviderHelper sqlHelper;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_providerName">表示要使用的SQL提供程序名称</param>
        public SqlEmailQueueProvider(string _providerName)
        {
            this.providerName = _providerName;
            this.sqlHelper = ProviderHelper.Instance();
        }

        /// <summary>
        /// 实现基类中定义的将要发送邮件的实体插入促发送队列
        /// </summary>
        /// <param name="message">要发送的邮件的实体对象</param>
        public override void QueueEmail(MailMessage message)
        {
            // A null message is ignored without error and nothing is enqueued.
            if (message == null)
            {
                return;
            }

            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand commandWrapper = database.GetStoredProcCommand("spb_Emails_Enqueue");
            // All To addresses go into one comma-joined string parameter.
            database.AddInParameter(commandWrapper, "EmailTo", DbType.String, Globals.ToDelimitedString(message.To, ","));
            // A missing CC or Bcc collection is sent as DBNull, so the procedure receives NULL
            // rather than an empty string.
            if (message.CC != null)
            {
                database.AddInParameter(commandWrapper, "EmailCc", DbType.String, Globals.ToDelimitedString(message.CC, ","));
            }
            else
            {
                database.AddInParameter(commandWrapper, "EmailCc", DbType.String, DBNull.Value);
            }

            if (message.Bcc != null)
            {
                database.AddInParameter(commandWrapper, "EmailBcc", DbType.String, Globals.ToDelimitedString(message.Bcc, ","));
            }
            else
            {
                database.AddInParameter(commandWrapper, "EmailBcc", DbType.String, DBNull.Value);
            }

            // From must be set; a message with no From address throws NullReferenceException here,
            // before anything is written.
            database.AddInParameter(commandWrapper, "EmailFrom", DbType.String, message.From.Address);
            database.AddInParameter(commandWrapper, "EmailSubject", DbType.String, message.Subject);
            database.AddInParameter(commandWrapper, "EmailBody", DbType.String, message.Body);
            // MailPriority is stored as its enum number: Normal 0, Low 1, High 2.
            database.AddInParameter(commandWrapper, "EmailPriority", DbType.Int32, (int)message.Priority);
            database.AddInParameter(commandWrapper, "IsBodyHtml", DbType.Boolean, message.IsBodyHtml);

            database.ExecuteNonQuery(commandWrapper);
        }

        /// <summary>
        /// 实现基类中要使用的发送程序来处理发送功能
        /// </summary>
        /// <returns>EmailTemplate类型对象列表</returns>
        public override IList<EmailTemplate> DequeueEmail()
        {
            // Each returned row becomes an EmailTemplate through the base class mapper; when the
            // queue is empty the list is empty, never null.
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand commandWrapper = database.GetStoredProcCommand("spb_Emails_Dequeue");
            IList<EmailTemplate> list = new List<EmailTemplate>();
            using (IDataReader reader = database.ExecuteReader(commandWrapper))
            {
                while (reader.Read())
                {
                    list.Add(EmailQueueProvider.PopulateEmailFromIDataReader(reader));
                }

                reader.Close();
            }

            return list;
        }

        /// <summary>
        /// 将指定的邮件从邮件队列中删除
        /// </summary>
        /// <param name="emailId">表示邮件的ID</param>
        public override void DeleteQueuedEmail(Guid emailId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand commandWrapper = database.GetStoredProcCommand("spb_EmailQueue_Delete");
            database.AddInParameter(commandWrapper, "EmailId", DbType.Guid, emailId);
            database.ExecuteNonQuery(commandWrapper);
        }

        /// <summary>
        /// 在发送失败的情况下，重新将发送邮件的实体重新插队
        /// </summary>
        /// <param name="list">标识需要重新插队的邮件内容实体集体</param>
        /// <param name="failureInterval">表示发送失败后，重新发送邮件的时间间隔,单位为分钟</param>
        /// <param name="maxNumberOfTries">表示当发送失败时，邮件尝试重新发送的最大次数</param>
        public override void QueueSendingFailure(IList<System.Guid> list, int failureInterval, int maxNumberOfTries)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand commandWrapper = database.GetStoredProcCommand("spb_EmailQueue_Failure");
            // EmailId is added first and without a value so that it sits at index 0, which the
            // loop below overwrites for each id; adding another parameter ahead of it would make
            // the loop set the wrong one.
            database.AddInParameter(commandWrapper, "EmailId", DbType.Guid);
            database.AddInParameter(commandWrapper, "FailureInterval", DbType.Int32, failureInterval);
            database.AddInParameter(commandWrapper, "MaxNumberOfTries", DbType.Int32, maxNumberOfTries);

            // One round trip per id, reusing the same command with the same interval and try
            // limit; an empty list executes nothing.
            foreach (Guid objectId in list)
            {
                commandWrapper.Parameters[0].Value = objectId;
                database.ExecuteNonQuery(commandWrapper);
            }
        }


        /// <summary>
        /// 更新邮件模板
        /// </summary>
        /// <param name="emailTemplet">表示邮件模板实体对象</param>
        public override void SaveEmailTemplet(EmailTemplate emailTemplet)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // EmailType is matched with LIKE, so every template whose type matches is updated, and
            // % or _ in the value act as wildcards. Parameters are bound by name, so their order
            // here need not follow the SQL text.
            DbCommand commandWrapper = database.GetSqlStringCommand("update Lanvoza_EmailTemplet set EmailSubject = @EmailSubject,EmailDescription=@EmailDescription,EmailBody = @EmailBody,EmailPriority=@EmailPriority WHERE EmailType LIKE @EmailType");

            database.AddInParameter(commandWrapper, "EmailType", DbType.String, emailTemplet.EmailType);
            database.AddInParameter(commandWrapper, "EmailDescription", DbType.String, emailTemplet.EmailDescription);
            database.AddInParameter(commandWrapper, "EmailSubject", DbType.String, emailTemplet.Subject);
            database.AddInParameter(commandWrapper, "EmailBody", DbType.String, emailTemplet.Body);
            database.AddInParameter(commandWrapper, "EmailPriority", DbType.Int32, (int)emailTemplet.Priority);
            database.ExecuteNonQuery(commandWrapper);
        }
        /// <summary>
        /// 按照指定的类型获取邮件模板
        /// </summary>
        /// <param name="emailType">表示邮件类型</param>
        /// <returns>EmailTemplate类型的实体对象</returns>
        public override EmailTemplate GetEmailTemplet(string emailType)
        {
            // If no row matches, a new empty EmailTemplate is returned rather than null; if
            // several rows match, the last one read wins.
            EmailTemplate templet = new EmailTemplate();
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand commandWrapper = database.GetSqlStringCommand("SELECT * FROM Lanvoza_EmailTemplet WHERE EmailType LIKE @EmailType");
            database.AddInParameter(commandWrapper, "EmailType", DbType.String, emailType);
            using (IDataReader reader = database.ExecuteReader(commandWrapper))
            {
                while (reader.Read())
                {
                    templet = EmailQueueProvider.PopulateEmailTempletFromIDataReader(reader);
                }

                reader.Close();
            }

            return templet;
        }

        /// <summary>
        /// Returns every row of the template table, one EmailTemplate each, in whatever order the
        /// server yields them.
        /// </summary>
        public override IList<EmailTemplate> GetEmailTypes()
        {
            IList<EmailTemplate> templets = new List<EmailTemplate>();
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand commandWrapper = database.GetSqlStringCommand("SELECT * FROM Lanvoza_EmailTemplet");
            using (IDataReader reader = database.ExecuteReader(commandWrapper))
            {
                while (reader.Read())
                {
                    templets.Add(EmailQueueProvider.PopulateEmailTempletFromIDataReader(reader));
                }

                reader.Close();
            }

            return templets;
        }
    }
}
