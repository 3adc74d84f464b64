/*
 * Reads and writes product reviews, product consultations, customer leave comments with their
 * replies, and site messages in SQL Server. It does this through one Enterprise Library Database
 * object, which the constructor creates and every method shares. Each call builds a parameterised
 * DbCommand, binds values with AddInParameter and runs it on its own, except SendMessage, which
 * runs its inserts inside one transaction. Paged lists send one batch, a COUNT(*) statement
 * followed by a TOP page statement, to SqlArticleDataProvider.GetPage. Review and leave-comment
 * lists then load the replies for just the rows on that page through GetReplys and return both
 * tables in one DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Comments.Data
{
    /// <summary>
    /// Microsoft SQL Server 商品评论与咨询、客户留言、站内短信数据访问实现类
    /// </summary>
    public class SqlCommentDataProvider : CommentDataProvider
    {
        /// <summary>
        /// Shared by all methods; each method creates its own command from it, so no command state
        /// carries over between calls.
        /// </summary>
        private Database database;

        public SqlCommentDataProvider()
        {
            // With no name given, CreateDatabase returns the default database named in the
            // Enterprise Library configuration.
            this.database = DatabaseFactory.CreateDatabase();
        }

        #region 商品评论、咨询

        public override bool AddProductReview(ProductReviewInfo review)
        {
            // The single @ReviewDate parameter fills both ReviewDate and ReviewLastDate, so a new
            // review starts with its last date equal to its creation date.
            DbCommand dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_ProductReviews (ProductId, UserId, UserName, UserEmail, ReviewText, ReviewDate, ReviewLastDate) VALUES (@ProductId, @UserId, @UserName, @UserEmail, @ReviewText, @ReviewDate, @ReviewDate)");
            this.database.AddInParameter(dbCommand, "ProductId", DbType.Int32, review.ProductId);
            this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, review.UserId);
            this.database.AddInParameter(dbCommand, "UserName", DbType.String, review.UserName);
            this.database.AddInParameter(dbCommand, "UserEmail", DbType.String, review.UserEmail);
            this.database.AddInParameter(dbCommand, "ReviewText", DbType.String, review.ReviewText);
            // An unset ReviewDate (DateTime.MinValue) is replaced with the current local time by
            // Now.
            this.database.AddInParameter(dbCommand, "ReviewDate", DbType.DateTime, Now(review.ReviewDate));
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override int DeleteProductReview(long reviewId)
        {
            // Replies are deleted before the review in the same batch, so no reply rows are left
            // for a review that no longer exists; both statements use the one @ReviewId parameter.
            DbCommand dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductReviewReplys WHERE ReviewId = @ReviewId; DELETE FROM Lanvoza_ProductReviews WHERE ReviewId = @ReviewId");
            this.database.AddInParameter(dbCommand, "ReviewId", DbType.Int64, reviewId);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override DataSet GetProductReviews(out int total, ProductReviewQuery query)
        {
            // WHERE 1 = 1 lets every condition below be appended as " AND ..." no matter which one
            // comes first.
            StringBuilder where = new StringBuilder(" WHERE 1 = 1");
            // The command starts with empty text so AppendProductConditions can attach its
            // parameters first; CommandText is filled in once the WHERE clause is complete, and
            // the parameters stay on the command.
            DbCommand dbCommand = this.database.GetSqlStringCommand(string.Empty);
            this.AppendProductConditions(dbCommand, where, query);
            string orderBy = SqlArticleDataProvider.OrderBy(query.Page, new string[] { "ReviewDate", "ReviewId", "ProductId", "UserName" }, "r.", "r.ReviewDate");
            // The count and the page select share this FROM and WHERE text, so both see the same
            // filters and parameters and the total matches the rows being paged.
            string from = " FROM Lanvoza_ProductReviews r INNER JOIN Lanvoza_Products p ON p.ProductId = r.ProductId" + where.ToString();
            dbCommand.CommandText = "SELECT COUNT(*)" + from + ";" +
                "SELECT TOP " + SqlArticleDataProvider.Fetch(query.Page) + " r.*, p.ProductName, p.SKU, p.ThumbnailsUrl" + from + " ORDER BY " + orderBy;
            DbQueryResult page = SqlArticleDataProvider.GetPage(this.database, dbCommand, query.Page);
            total = page.TotalRecords;
            DataSet reviews = new DataSet();
            reviews.Tables.Add((DataTable)page.Data);
            return reviews;
        }

        public override DbQueryResult GetProductReviewsAndReplys(ProductReviewAndReplyQuery query)
        {
            // Both statements filter on the same @ProductId. ReplyCount counts only ReplyType = 1
            // replies, the same filter the reply query below uses, so each review's count agrees
            // with the replies loaded for it.
            DbCommand dbCommand = this.database.GetSqlStringCommand(
                "SELECT COUNT(*) FROM Lanvoza_ProductReviews WHERE ProductId = @ProductId;" +
                "SELECT TOP " + SqlArticleDataProvider.Fetch(query) + " r.*, (SELECT COUNT(*) FROM Lanvoza_ProductReviewReplys WHERE ReviewId = r.ReviewId AND ReplyType = 1) AS ReplyCount FROM Lanvoza_ProductReviews r WHERE r.ProductId = @ProductId ORDER BY " +
                SqlArticleDataProvider.OrderBy(query, new string[] { "ReviewDate", "ReviewId" }, "r.", "r.ReviewDate"));
            this.database.AddInParameter(dbCommand, "ProductId", DbType.Int32, query.ProductId);
            DbQueryResult result = SqlArticleDataProvider.GetPage(this.database, dbCommand, query);
            DataTable reviews = (DataTable)result.Data;
            // The DataSet holds Reviews and Replys side by side; no DataRelation is added here, so
            // rows are matched by their ReviewId values.
            reviews.TableName = "Reviews";
            DataSet data = new DataSet();
            data.Tables.Add(reviews);
            // Loads replies only for the reviews on this page, and looks up ReplyUserName in
            // vw_Users_FullUser by the reply's UserId; an empty page gives a Replys table with no
            // columns.
            DataTable replys = this.GetReplys("Replys", reviews, "ReviewId", "SELECT r.*, (SELECT UserName FROM vw_Users_FullUser WHERE hi_UserId = r.UserId) AS ReplyUserName FROM Lanvoza_ProductReviewReplys r WHERE r.ReviewId IN ({0}) AND r.ReplyType = 1 ORDER BY r.ReplyDate");
            data.Tables.Add(replys);
            // Data is swapped from the page table to the DataSet, while the TotalRecords set by
            // GetPage is kept.
            result.Data = data;
            return result;
        }

        public override bool AddProductConsultation(ProductConsultationInfo consultation)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_ProductConsultations (ProductId, UserId, UserName, UserEmail, ConsultationText, ConsultationDate) VALUES (@ProductId, @UserId, @UserName, @UserEmail, @ConsultationText, @ConsultationDate)");
            this.database.AddInParameter(dbCommand, "ProductId", DbType.Int32, consultation.ProductId);
            this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, consultation.UserId);
            this.database.AddInParameter(dbCommand, "UserName", DbType.String, consultation.UserName);
            this.database.AddInParameter(dbCommand, "UserEmail", DbType.String, consultation.UserEmail);
            this.database.AddInParameter(dbCommand, "ConsultationText", DbType.String, consultation.ConsultationText);
            // An unset ConsultationDate is stored as the current local time; the reply columns are
            // not written here and are left to their column defaults until
            // UpdateProductConsultation sets them.
            this.database.AddInParameter(dbCommand, "ConsultationDate", DbType.DateTime, Now(consultation.ConsultationDate));
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override ProductConsultationInfo GetProductConsultation(int consultationId)
        {
            // Stays null when no row has this id.
            ProductConsultationInfo consultation = null;
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_ProductConsultations WHERE ConsultationId = @ConsultationId");
            this.database.AddInParameter(dbCommand, "ConsultationId", DbType.Int32, consultationId);
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    consultation = new ProductConsultationInfo();
                    // ConsultationId is cast directly and must be non-null; the other value
                    // columns go through Value<T>, which turns DBNull into 0 or DateTime.MinValue.
                    consultation.ConsultationId = (int)reader["ConsultationId"];
                    consultation.ProductId = Value<int>(reader["ProductId"]);
                    consultation.UserId = Value<int>(reader["UserId"]);
                    consultation.UserName = reader["UserName"] as string;
                    consultation.UserEmail = reader["UserEmail"] as string;
                    consultation.ConsultationText = reader["ConsultationText"] as string;
                    consultation.ConsultationDate = Value<DateTime>(reader["ConsultationDate"]);
                    consultation.ReplyText = reader["ReplyText"] as string;
                    // ReplyDate and ReplyUserId stay null for a consultation that has no reply
                    // yet.
                    if (reader["ReplyDate"] != DBNull.Value)
                    {
                        consultation.ReplyDate = (DateTime)reader["ReplyDate"];
                    }
                    if (reader["ReplyUserId"] != DBNull.Value)
                    {
                        consultation.ReplyUserId = (int)reader["ReplyUserId"];
                    }
                }
            }
            return consultation;
        }

        public override int UpdateProductConsultation(ProductConsultationInfo consultation)
        {
            // Writes only the reply columns. A null ReplyDate or ReplyUserId stores NULL, and a
            // NULL ReplyUserId makes GetConsultationProducts treat the consultation as not
            // replied.
            DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_ProductConsultations SET ReplyText = @ReplyText, ReplyDate = @ReplyDate, ReplyUserId = @ReplyUserId WHERE ConsultationId = @ConsultationId");
            this.database.AddInParameter(dbCommand, "ReplyText", DbType.String, SqlArticleDataProvider.DbValue(consultation.ReplyText));
            this.database.AddInParameter(dbCommand, "ReplyDate", DbType.DateTime, consultation.ReplyDate.HasValue ? (object)consultation.ReplyDate.Value : DBNull.Value);
            this.database.AddInParameter(dbCommand, "ReplyUserId", DbType.Int32, consultation.ReplyUserId.HasValue ? (object)consultation.ReplyUserId.Value : DBNull.Value);
            this.database.AddInParameter(dbCommand, "ConsultationId", DbType.Int32, consultation.ConsultationId);
            // Returns the number of rows changed, 0 when no consultation has that id.
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override int DeleteProductConsultation(int consultationId)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductConsultations WHERE ConsultationId = @ConsultationId");
            this.database.AddInParameter(dbCommand, "ConsultationId", DbType.Int32, consultationId);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override DbQueryResult GetConsultationProducts(ProductConsultationAndReplyQuery query)
        {
            StringBuilder where = new StringBuilder(" WHERE 1 = 1");
            // Placeholder text; the real batch replaces it once the WHERE clause and its
            // parameters are built.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT 1");
            // The consultation query is passed as a ProductReviewQuery, so consultations use the
            // same product filters as reviews.
            this.AppendProductConditions(dbCommand, where, query);
            // Reply state is judged by ReplyUserId alone; any other Type value adds no filter and
            // lists both kinds.
            if (query.Type == ConsultationReplyType.NoReply)
            {
                where.Append(" AND c.ReplyUserId IS NULL");
            }
            else if (query.Type == ConsultationReplyType.HasReply)
            {
                where.Append(" AND c.ReplyUserId IS NOT NULL");
            }
            string orderBy = SqlArticleDataProvider.OrderBy(query.Page, new string[] { "ConsultationDate", "ReplyDate", "ConsultationId", "ProductId" }, "c.", "c.ConsultationDate");
            // Shared by the count and the page, so the total reflects the reply filter too.
            string from = " FROM Lanvoza_ProductConsultations c INNER JOIN Lanvoza_Products p ON p.ProductId = c.ProductId" + where.ToString();
            dbCommand.CommandText = "SELECT COUNT(*)" + from + ";" +
                "SELECT TOP " + SqlArticleDataProvider.Fetch(query.Page) + " c.*, p.ProductName, p.SKU, p.ThumbnailsUrl" + from + " ORDER BY " + orderBy;
            return SqlArticleDataProvider.GetPage(this.database, dbCommand, query.Page);
        }

        /// <summary>
        /// 按商品（编号、名称关键字、货号、分类及其子分类、品牌）筛选，表 p 为 Lanvoza_Products
        /// </summary>
        private void AppendProductConditions(DbCommand dbCommand, StringBuilder where, ProductReviewQuery query)
        {
            // A ProductId of 0 or below means no product filter.
            if (query.ProductId > 0)
            {
                where.Append(" AND p.ProductId = @ProductId");
                this.database.AddInParameter(dbCommand, "ProductId", DbType.Int32, query.ProductId);
            }
            if (query.Keywords != null)
            {
                // Each non-empty keyword adds its own ANDed LIKE, so a name must contain all of
                // them. Parameter names use the list index, so skipped entries leave gaps but
                // never clash: ["red", "", "shirt"] gives @Keyword0 = %red% and @Keyword2 =
                // %shirt%.
                for (int i = 0; i < query.Keywords.Count; i++)
                {
                    if (string.IsNullOrEmpty(query.Keywords[i]))
                    {
                        continue;
                    }
                    where.AppendFormat(" AND p.ProductName LIKE @Keyword{0}", i);
                    // The value is trimmed, but a blank keyword is not skipped, so "  " becomes %%
                    // and matches any non-null name.
                    this.database.AddInParameter(dbCommand, "Keyword" + i, DbType.String, "%" + query.Keywords[i].Trim() + "%");
                }
            }
            if (!string.IsNullOrEmpty(query.SKU))
            {
                where.Append(" AND p.SKU LIKE @SKU");
                // Partial match: an SKU filter of "A1" matches any SKU containing A1.
                this.database.AddInParameter(dbCommand, "SKU", DbType.String, "%" + query.SKU.Trim() + "%");
            }
            if (query.CategoryId.HasValue)
            {
                where.Append(" AND (p.CategoryId = @CategoryId OR p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = @CategoryId) + '|%'))");
                this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, query.CategoryId.Value);
            }
            if (query.BrandId.HasValue)
            {
                where.Append(" AND p.BrandId = @BrandId");
                this.database.AddInParameter(dbCommand, "BrandId", DbType.Int32, query.BrandId.Value);
            }
        }

        #endregion

        #region 客户留言

        public override DbQueryResult GetLeaveComments(LeaveCommentQuery query)
        {
            // The count covers every leave comment; no user or date filter is applied.
            DbCommand dbCommand = this.database.GetSqlStringCommand(
                "SELECT COUNT(*) FROM Lanvoza_LeaveComments;" +
                "SELECT TOP " + SqlArticleDataProvider.Fetch(query) + " l.* FROM Lanvoza_LeaveComments l ORDER BY " +
                SqlArticleDataProvider.OrderBy(query, new string[] { "PublishDate", "LeaveId", "UserName", "Title" }, "l.", "l.PublishDate"));
            DbQueryResult result = SqlArticleDataProvider.GetPage(this.database, dbCommand, query);
            DataTable leaveComments = (DataTable)result.Data;
            leaveComments.TableName = "LeaveComments";
            // Replies for the comments on this page only, ordered by reply date.
            DataTable replys = this.GetReplys("LeaveCommentReplys", leaveComments, "LeaveId", "SELECT * FROM Lanvoza_LeaveCommentReplys WHERE LeaveId IN ({0}) ORDER BY ReplyDate");
            DataSet data = new DataSet();
            data.Tables.Add(leaveComments);
            data.Tables.Add(replys);
            // On an empty page GetReplys returns a table with no columns, so the relation is added
            // only when both tables have LeaveId; otherwise Columns["LeaveId"] would be null.
            if (leaveComments.Columns.Contains("LeaveId") && replys.Columns.Contains("LeaveId"))
            {
                // createConstraints is false, so no unique or foreign key constraint is placed on
                // the tables; the relation only lets a comment row reach its reply rows.
                data.Relations.Add("LeaveCommentReplys", leaveComments.Columns["LeaveId"], replys.Columns["LeaveId"], false);
            }
            result.Data = data;
            return result;
        }

        public override bool InsertLeaveCommentReply(LeaveCommentReplyInfo leaveReply)
        {
            // INSERT ... SELECT adds a reply only when the leave comment exists, so a missing
            // LeaveId inserts nothing and the method returns false.
            DbCommand dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_LeaveCommentReplys (LeaveId, UserId, ReplyTitle, ReplyContent, ReplyDate) SELECT LeaveId, @UserId, @ReplyTitle, @ReplyContent, @ReplyDate FROM Lanvoza_LeaveComments WHERE LeaveId = @LeaveId");
            this.database.AddInParameter(dbCommand, "LeaveId", DbType.Int64, leaveReply.LeaveId);
            this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, leaveReply.UserId);
            this.database.AddInParameter(dbCommand, "ReplyTitle", DbType.String, leaveReply.ReplyTitle);
            this.database.AddInParameter(dbCommand, "ReplyContent", DbType.String, leaveReply.ReplyContent);
            this.database.AddInParameter(dbCommand, "ReplyDate", DbType.DateTime, Now(leaveReply.ReplyDate));
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override bool DeleteLeaveComment(long leaveId)
        {
            // Replies first, then the comment, in one batch; returns true if the batch reports any
            // row removed.
            DbCommand dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_LeaveCommentReplys WHERE LeaveId = @LeaveId; DELETE FROM Lanvoza_LeaveComments WHERE LeaveId = @LeaveId");
            this.database.AddInParameter(dbCommand, "LeaveId", DbType.Int64, leaveId);
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override bool DeleteLeaveCommentReply(long replyId)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_LeaveCommentReplys WHERE ReplyId = @ReplyId");
            this.database.AddInParameter(dbCommand, "ReplyId", DbType.Int64, replyId);
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        #endregion

        #region 站内短信

        public override bool SendMessage(IList<SendMessageInfo> sendMessages, IList<ReceiveMessageInfo> receiveMessages)
        {
            // All inserts run on one connection under one transaction, so either every sent and
            // received record is stored or none is.
            using (DbConnection connection = this.database.CreateConnection())
            {
                connection.Open();
                DbTransaction transaction = connection.BeginTransaction();
                try
                {
                    // Sent records go in first, then received ones. A null list throws inside the
                    // try, so the transaction is rolled back and the exception is rethrown.
                    foreach (SendMessageInfo send in sendMessages)
                    {
                        DbCommand dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_SendedMessages (AddresserId, AddresseeId, Title, PublishContent, PublishDate, ReceiveMessageId) VALUES (@AddresserId, @AddresseeId, @Title, @PublishContent, @PublishDate, @ReceiveMessageId)");
                        this.AddMessageParameters(dbCommand, send.AddresserId, send.AddresseeId, send.Title, send.PublishContent, send.PublishDate);
                        this.database.AddInParameter(dbCommand, "ReceiveMessageId", DbType.Int64, send.ReceiveMessageId);
                        // An insert that reports no row stops the whole send: everything written
                        // so far is rolled back and false is returned.
                        if (this.database.ExecuteNonQuery(dbCommand, transaction) <= 0)
                        {
                            transaction.Rollback();
                            return false;
                        }
                    }
                    foreach (ReceiveMessageInfo receive in receiveMessages)
                    {
                        DbCommand dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_ReceivedMessages (AddresserId, AddresseeId, Title, PublishContent, PublishDate, IsRead) VALUES (@AddresserId, @AddresseeId, @Title, @PublishContent, @PublishDate, @IsRead)");
                        this.AddMessageParameters(dbCommand, receive.AddresserId, receive.AddresseeId, receive.Title, receive.PublishContent, receive.PublishDate);
                        this.database.AddInParameter(dbCommand, "IsRead", DbType.Boolean, receive.IsRead);
                        if (this.database.ExecuteNonQuery(dbCommand, transaction) <= 0)
                        {
                            transaction.Rollback();
                            return false;
                        }
                    }
                    // When both lists are empty, nothing is written and the commit still returns
                    // true.
                    transaction.Commit();
                    return true;
                }
                catch
                {
                    // Any exception undoes the partial inserts before it is passed on; the using
                    // block then closes the connection.
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Binds the five parameters the two message INSERTs have in common, so these names must
        /// match both statements; an unset publishDate becomes the current local time.
        /// </summary>
        private void AddMessageParameters(DbCommand dbCommand, int addresserId, int addresseeId, string title, string content, DateTime publishDate)
        {
            this.database.AddInParameter(dbCommand, "AddresserId", DbType.Int32, addresserId);
            this.database.AddInParameter(dbCommand, "AddresseeId", DbType.Int32, addresseeId);
            this.database.AddInParameter(dbCommand, "Title", DbType.String, SqlArticleDataProvider.DbValue(title));
            this.database.AddInParameter(dbCommand, "PublishContent", DbType.String, SqlArticleDataProvider.DbValue(content));
            this.database.AddInParameter(dbCommand, "PublishDate", DbType.DateTime, Now(publishDate));
        }

        public override DbQueryResult GetSendedMessages(SendedMessageQuery query)
        {
            // Both statements filter on the sender @UserId. Addressee is the receiver's user name
            // from vw_Users_FullUser, or NULL when the view has no such user.
            DbCommand dbCommand = this.database.GetSqlStringCommand(
                "SELECT COUNT(*) FROM Lanvoza_SendedMessages WHERE AddresserId = @UserId;" +
                "SELECT TOP " + SqlArticleDataProvider.Fetch(query) + " s.*, (SELECT UserName FROM vw_Users_FullUser WHERE hi_UserId = s.AddresseeId) AS Addressee FROM Lanvoza_SendedMessages s WHERE s.AddresserId = @UserId ORDER BY " +
                SqlArticleDataProvider.OrderBy(query, new string[] { "PublishDate", "SendMessageId", "Title" }, "s.", "s.PublishDate"));
            this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, query.UserId);
            return SqlArticleDataProvider.GetPage(this.database, dbCommand, query);
        }

        public override DbQueryResult GetReceivedMessages(ReceivedMessageQuery query)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand(
                "SELECT COUNT(*) FROM Lanvoza_ReceivedMessages WHERE AddresseeId = @UserId;" +
                "SELECT TOP " + SqlArticleDataProvider.Fetch(query) + " r.*, (SELECT UserName FROM vw_Users_FullUser WHERE hi_UserId = r.AddresserId) AS Addresser FROM Lanvoza_ReceivedMessages r WHERE r.AddresseeId = @UserId ORDER BY " +
                SqlArticleDataProvider.OrderBy(query, new string[] { "PublishDate", "ReceiveMessageId", "Title", "IsRead" }, "r.", "r.PublishDate"));
            // The receiver filter is bound from LookUserId; the Addresser column gives the
            // sender's user name the same way.
            this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, query.LookUserId);
            return SqlArticleDataProvider.GetPage(this.database, dbCommand, query);
        }

        public override DbQueryResult GetSendedMessagesForReceivedMessage(long receiveMessageId)
        {
            // Not paged: returns every sent message whose ReceiveMessageId matches, oldest first.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_SendedMessages WHERE ReceiveMessageId = @ReceiveMessageId ORDER BY PublishDate");
            this.database.AddInParameter(dbCommand, "ReceiveMessageId", DbType.Int64, receiveMessageId);
            DbQueryResult result = new DbQueryResult();
            DataTable table = new DataTable();
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                table.Load(reader);
            }
            result.Data = table;
            // TotalRecords is simply the number of rows loaded.
            result.TotalRecords = table.Rows.Count;
            return result;
        }

        public override int DeleteSendedMessages(IList<long> sendMessageIds)
        {
            return this.DeleteByIds("DELETE FROM Lanvoza_SendedMessages WHERE SendMessageId = @Id", sendMessageIds);
        }

        public override int DeleteReceivedMessages(IList<long> receiveMessageIds)
        {
            return this.DeleteByIds("DELETE FROM Lanvoza_ReceivedMessages WHERE ReceiveMessageId = @Id", receiveMessageIds);
        }

        public override bool PostMessageIsRead(long receiveMessageId)
        {
            // Also succeeds when the message was already read, because the row is updated again;
            // returns false only when no message has that id.
            DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_ReceivedMessages SET IsRead = 1 WHERE ReceiveMessageId = @ReceiveMessageId");
            this.database.AddInParameter(dbCommand, "ReceiveMessageId", DbType.Int64, receiveMessageId);
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override int GetUnReadMessageNum(int userId)
        {
            // Unread means IsRead = 0, the value PostMessageIsRead changes to 1.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_ReceivedMessages WHERE AddresseeId = @UserId AND IsRead = 0");
            this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            return Convert.ToInt32(this.database.ExecuteScalar(dbCommand));
        }

        #endregion

        /// <summary>
        /// 本页各行的回复：sql 中的 {0} 为这些行的 idColumn（参数 @R0, @R1 ...）；本页没有行时为空表
        /// </summary>
        private DataTable GetReplys(string tableName, DataTable parents, string idColumn, string sql)
        {
            // Created before the check so that an empty page still yields a named table with no
            // columns.
            DataTable replys = new DataTable(tableName);
            if (parents.Rows.Count > 0)
            {
                DbCommand replyCommand = this.database.GetSqlStringCommand(sql);
                StringBuilder ids = new StringBuilder();
                for (int i = 0; i < parents.Rows.Count; i++)
                {
                    // Builds the id list: three parent rows give "@R0, @R1, @R2", which replaces
                    // {0} in sql.
                    ids.Append(i == 0 ? "@R" : ", @R").Append(i);
                    // Each id is read from idColumn and converted to Int64; a DBNull id would make
                    // Convert.ToInt64 throw.
                    this.database.AddInParameter(replyCommand, "R" + i, DbType.Int64, Convert.ToInt64(parents.Rows[i][idColumn]));
                }
                // The parameters were attached during the loop, so replacing the text keeps them.
                // sql must contain no braces other than {0}, because string.Format reads them.
                replyCommand.CommandText = string.Format(sql, ids.ToString());
                using (IDataReader reader = this.database.ExecuteReader(replyCommand))
                {
                    replys.Load(reader);
                }
                replys.TableName = tableName;
            }
            return replys;
        }

        private int DeleteByIds(string sql, IList<long> ids)
        {
            int count = 0;
            // A null list deletes nothing and returns 0, the same as an empty one.
            if (ids == null)
            {
                return count;
            }
            // One command per id, each run on its own without a transaction, so ids deleted before
            // a failure stay deleted; a repeated id adds 0 the second time.
            foreach (long id in ids)
            {
                DbCommand dbCommand = this.database.GetSqlStringCommand(sql);
                this.database.AddInParameter(dbCommand, "Id", DbType.Int64, id);
                count += this.database.ExecuteNonQuery(dbCommand);
            }
            return count;
        }

        private static DateTime Now(DateTime date)
        {
            // DateTime.MinValue is the default of an unset DateTime, so it is taken to mean "use
            // the current local time".
            return date == DateTime.MinValue ? DateTime.Now : date;
        }

        private static T Value<T>(object value)
        {
            // DBNull gives default(T); otherwise the object is unboxed, so the column's type must
            // be exactly T, for example an int column for Value<int>.
            return value == DBNull.Value ? default(T) : (T)value;
        }
    }
}
