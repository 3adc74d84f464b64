/*
 * Stores outgoing mail and mail templates in a SQL Server database through one Enterprise Library
 * Database object created when the provider is built. Messages are written by QueueEmail, read
 * back in batches by DequeueEmail, and then either removed with DeleteQueuedEmail or reported
 * through QueueSendingFailure. The queue calls go through stored procedures, while the template
 * methods run inline SQL against the Lanvoza_EmailTemplet table. GetEmailTemplet and GetEmailTypes
 * read templates, and SaveEmailTemplet writes one back.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Net.Mail;
using Microsoft.Practices.EnterpriseLibrary.Data;

#endregion

namespace Lanvoza.SystemServices.Data
{
    /// <summary>
    /// SQLServer数据库邮件队列
    /// </summary>
    public class SqlEmailQueueProvider : EmailQueueProvider
    {
        /// <summary>
        /// Shared by every method below, so all queue and template operations go to the same
        /// configured database.
        /// </summary>
        private readonly Database database;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SqlEmailQueueProvider()
        {
            // With no name given, the factory returns the default database named in the Enterprise
            // Library configuration.
            database = DatabaseFactory.CreateDatabase();
        }

        /// <summary>
        /// 将邮件加入队列
        /// </summary>
        /// <param name="message"></param>
        public override void QueueEmail(MailMessage message)
        {
            // A null message is ignored without error and nothing is written.
            if (message == null) return;
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_Emails_Enqueue");
            // Recipient collections are flattened into one comma-joined string, because the
            // procedure takes each address list as a single string parameter.
            database.AddInParameter(storedProcCommand, "EmailTo", DbType.String, Globals.ToDelimitedString(message.To, ","));
            if (message.CC != null)
            {
                database.AddInParameter(storedProcCommand, "EmailCc", DbType.String, Globals.ToDelimitedString(message.CC, ","));
            }
            else
            {
                // A null CC list is sent as DBNull rather than left out, so the procedure always
                // receives the parameter.
                database.AddInParameter(storedProcCommand, "EmailCc", DbType.String, DBNull.Value);
            }
            if (message.Bcc != null)
            {
                database.AddInParameter(storedProcCommand, "EmailBcc", DbType.String, Globals.ToDelimitedString(message.Bcc, ","));
            }
            else
            {
                database.AddInParameter(storedProcCommand, "EmailBcc", DbType.String, DBNull.Value);
            }
            // From must be set on the message, because its Address is read here with no null
            // check.
            database.AddInParameter(storedProcCommand, "EmailFrom", DbType.String, message.From.Address);
            database.AddInParameter(storedProcCommand, "EmailSubject", DbType.String, message.Subject);
            database.AddInParameter(storedProcCommand, "EmailBody", DbType.String, message.Body);
            // The MailPriority enum is stored as its integer value.
            database.AddInParameter(storedProcCommand, "EmailPriority", DbType.Int32, (int)message.Priority);
            database.AddInParameter(storedProcCommand, "IsBodyHtml", DbType.Boolean, message.IsBodyHtml);
            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// 取得待发送的邮件，无法读取的记录将被删除
        /// </summary>
        public override IList<EmailTemplate> DequeueEmail()
        {
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_Emails_Dequeue");
            IList<EmailTemplate> list = new List<EmailTemplate>();
            EmailTemplate emailFromReader = new EmailTemplate();
            using (IDataReader dr = database.ExecuteReader(storedProcCommand))
            {
                while (dr.Read())
                {
                    // A row that cannot be turned into an email comes back as null, and such a row
                    // is not returned to the caller.
                    emailFromReader = PopulateEmailFromIDataReader(dr);
                    if (emailFromReader != null)
                    {
                        list.Add(emailFromReader);
                    }
                    else if (dr["EmailId"] != DBNull.Value)
                    {
                        // Unreadable rows that still carry an EmailId are deleted so they are not
                        // dequeued again. Rows with no id are skipped and left in place.
                        DeleteQueuedEmail((Guid)dr["EmailId"]);
                    }
                }
                dr.Close();
            }
            return list;
        }

        /// <summary>
        /// 根据EmailId删除邮件
        /// </summary>
        /// <param name="emailId"></param>
        public override void DeleteQueuedEmail(Guid emailId)
        {
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_EmailQueue_Delete");
            database.AddInParameter(storedProcCommand, "EmailId", DbType.Guid, emailId);
            database.ExecuteNonQuery(storedProcCommand);
        }
        
        /// <summary>
        /// 设置发送失败的邮件
        /// </summary>
        public override void QueueSendingFailure(IList<Guid> list, int failureInterval, int maxNumberOfTries)
        {
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_EmailQueue_Failure");
            // The EmailId parameter is added first with no value, so it is Parameters[0] and can
            // be refilled on each pass of the loop.
            database.AddInParameter(storedProcCommand, "EmailId", DbType.Guid);
            database.AddInParameter(storedProcCommand, "FailureInterval", DbType.Int32, failureInterval);
            database.AddInParameter(storedProcCommand, "MaxNumberOfTries", DbType.Int32, maxNumberOfTries);
            foreach (Guid guid in list)
            {
                // The same command is run once per id with the interval and try limit unchanged.
                // An empty list runs nothing.
                storedProcCommand.Parameters[0].Value = guid;
                database.ExecuteNonQuery(storedProcCommand);
            }
        }

        /// <summary>
        /// 保存給定的邮件模板
        /// </summary>
        public override void SaveEmailTemplet(EmailTemplate emailTemplet)
        {

            // LOWER on both sides makes the type match case-insensitive. This only updates rows,
            // so if no template of that type exists, nothing is saved.
            string sqlCommand = "update Lanvoza_EmailTemplet set EmailSubject = @EmailSubject,EmailBody = @EmailBody,EmailPriority=@EmailPriority"
                +" WHERE LOWER(EmailType) = LOWER(@EmailType)";
         
            DbCommand dbCommandWrapper = database.GetSqlStringCommand(sqlCommand);
            database.AddInParameter(dbCommandWrapper, "EmailType", DbType.String, emailTemplet.EmailType);
            // The template is cast to MailMessage to read the subject, body and priority that are
            // stored.
            database.AddInParameter(dbCommandWrapper, "EmailSubject", DbType.String, ((MailMessage)emailTemplet).Subject);
            database.AddInParameter(dbCommandWrapper, "EmailBody", DbType.String, ((MailMessage)emailTemplet).Body);
            database.AddInParameter(dbCommandWrapper, "EmailPriority", DbType.Int32, (int)((MailMessage)emailTemplet).Priority);
            database.ExecuteNonQuery(dbCommandWrapper);
        }

        /// <summary>
        /// 取得给定类型的邮件模板
        /// </summary>
        public override EmailTemplate GetEmailTemplet(string emailType)
        {
            EmailTemplate emailTemplet = new EmailTemplate();
            // LIKE lets wildcard characters in emailType match several rows.
            string sqlCommand = "SELECT * FROM Lanvoza_EmailTemplet WHERE EmailType LIKE @EmailType";
            DbCommand dbCommandWrapper = database.GetSqlStringCommand(sqlCommand);
            database.AddInParameter(dbCommandWrapper, "EmailType", DbType.String, emailType);
            using (IDataReader dr = database.ExecuteReader(dbCommandWrapper))
            {
                while (dr.Read())
                {
                    // When several rows match, the last one read is kept. When none match, the
                    // empty template created above is returned rather than null.
                    emailTemplet = PopulateEmailTempletFromIDataReader(dr);
                }
                dr.Close();
            }
            return emailTemplet;
        }

        /// <summary>
        /// 取得所有可选择的邮件模板
        /// </summary>
        public override IList<EmailTemplate> GetEmailTypes()
        {
            IList<EmailTemplate> list = new List<EmailTemplate>();
            string sqlCommand = "SELECT * FROM Lanvoza_EmailTemplet";
            DbCommand dbCommandWrapper = database.GetSqlStringCommand(sqlCommand);
            using (IDataReader dr = database.ExecuteReader(dbCommandWrapper))
            {
                while (dr.Read())
                {
                    // Every row in the table is returned, in whatever order the query yields them.
                    list.Add(PopulateEmailTempletFromIDataReader(dr));
                }
                dr.Close();
            }
            return list;
        }
    }
}
