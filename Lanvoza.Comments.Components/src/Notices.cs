/*
 * Static entry points for shop announcements, customer messages with their replies, and site
 * messages. Announcements go to ArticleDataProvider; everything else goes to the single
 * CommentDataProvider.Instance(). The methods check their input and stamp dates and sender ids
 * before forwarding, so the provider never sees a null reply, an unmatched message batch or an
 * empty delete list. ReplyMessage builds its received half and then goes through SendMessage, so
 * both paths stamp data the same way.
 */
namespace Lanvoza.Comments.Components
{
    using System;
    using System.Collections.Generic;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 网店公告、客户留言与站内短信。网店（管理员）一方在短信中的编号为 0
    /// </summary>
    public static class Notices
    {
        #region 公告

        public static List<AfficheInfo> GetAfficheList()
        {
            return ArticleDataProvider.Instance().GetAfficheList();
        }

        public static AfficheInfo GetAffiche(int afficheId)
        {
            return ArticleDataProvider.Instance().GetAffiche(afficheId);
        }

        public static bool CreateAffiche(AfficheInfo affiche)
        {
            // A null announcement returns false without a provider call; UpdateAffiche does the
            // same.
            if (affiche == null)
            {
                return false;
            }
            return ArticleDataProvider.Instance().CreateUpdateDeleteAffiche(affiche, DataProviderAction.Create);
        }

        public static bool UpdateAffiche(AfficheInfo affiche)
        {
            if (affiche == null)
            {
                return false;
            }
            return ArticleDataProvider.Instance().CreateUpdateDeleteAffiche(affiche, DataProviderAction.Update);
        }

        #endregion

        #region 客户留言

        public static DbQueryResult GetLeaveComments(LeaveCommentQuery query)
        {
            return CommentDataProvider.Instance().GetLeaveComments(query);
        }

        public static bool InsertLeaveCommentReply(LeaveCommentReplyInfo leaveReply)
        {
            // A null reply, or one whose LeaveId is not positive, is rejected before the database
            // is reached.
            if (leaveReply == null || leaveReply.LeaveId <= 0)
            {
                return false;
            }
            // Server time is used, replacing any date the caller set.
            leaveReply.ReplyDate = DateTime.Now;
            return CommentDataProvider.Instance().InsertLeaveCommentReply(leaveReply);
        }

        public static bool DeleteLeaveComment(long leaveId)
        {
            return CommentDataProvider.Instance().DeleteLeaveComment(leaveId);
        }

        public static bool DeleteLeaveCommentReply(long replyId)
        {
            return CommentDataProvider.Instance().DeleteLeaveCommentReply(replyId);
        }

        #endregion

        #region 站内短信

        /// <summary>
        /// 网店发给会员的短信：每位收件人一条发件、一条收件，发件人为网店（0）
        /// </summary>
        public static bool SendMessage(IList<SendMessageInfo> sendMessages, IList<ReceiveMessageInfo> receiveMessages)
        {
            // Needs at least one sent message and as many received messages as sent ones;
            // otherwise nothing is written.
            if (sendMessages == null || receiveMessages == null || sendMessages.Count == 0 || sendMessages.Count != receiveMessages.Count)
            {
                return false;
            }
            // One timestamp is read once, so every sent and received entry in the batch gets the
            // same PublishDate.
            DateTime now = DateTime.Now;
            foreach (SendMessageInfo send in sendMessages)
            {
                // The sender is forced to 0 (the shop), so this method cannot send on behalf of a
                // member.
                send.AddresserId = 0;
                send.PublishDate = now;
            }
            foreach (ReceiveMessageInfo receive in receiveMessages)
            {
                receive.AddresserId = 0;
                receive.PublishDate = now;
                // New received entries always start unread.
                receive.IsRead = false;
            }
            return CommentDataProvider.Instance().SendMessage(sendMessages, receiveMessages);
        }

        /// <summary>
        /// 网店回复一条收到的短信（ReceiveMessageId），回复送到 AddresseeId 的收件箱
        /// </summary>
        public static bool ReplyMessage(SendMessageInfo sendMessage)
        {
            if (sendMessage == null || sendMessage.ReceiveMessageId <= 0)
            {
                return false;
            }
            // Only the addressee, title and content are copied; SendMessage then fills
            // AddresserId, PublishDate and IsRead, and ReceiveMessageId stays 0.
            ReceiveMessageInfo receive = new ReceiveMessageInfo();
            receive.AddresseeId = sendMessage.AddresseeId;
            receive.Title = sendMessage.Title;
            receive.PublishContent = sendMessage.PublishContent;
            // Routing through SendMessage applies the same stamping and also forces
            // sendMessage.AddresserId to 0.
            return SendMessage(new List<SendMessageInfo> { sendMessage }, new List<ReceiveMessageInfo> { receive });
        }

        public static DbQueryResult GetSendedMessages(SendedMessageQuery query)
        {
            return CommentDataProvider.Instance().GetSendedMessages(query);
        }

        public static DbQueryResult GetReceivedMessages(ReceivedMessageQuery query)
        {
            return CommentDataProvider.Instance().GetReceivedMessages(query);
        }

        public static DbQueryResult GetSendedMessagesForReceivedMessage(long receiveMessageId)
        {
            return CommentDataProvider.Instance().GetSendedMessagesForReceivedMessage(receiveMessageId);
        }

        public static bool DeleteSendedMessage(long sendMessageId)
        {
            // The id is wrapped in a one-item list; true only if the provider reports at least one
            // row deleted.
            return CommentDataProvider.Instance().DeleteSendedMessages(new List<long> { sendMessageId }) > 0;
        }

        public static int DeleteSendedMessages(IList<long> sendMessageIds)
        {
            // A null or empty list returns 0 without a provider call; DeleteReceiedMessages guards
            // the same way.
            if (sendMessageIds == null || sendMessageIds.Count == 0)
            {
                return 0;
            }
            return CommentDataProvider.Instance().DeleteSendedMessages(sendMessageIds);
        }

        public static bool DeleteReceivedMessage(long receiveMessageId)
        {
            // As with DeleteSendedMessage, true only if at least one row is removed.
            return CommentDataProvider.Instance().DeleteReceivedMessages(new List<long> { receiveMessageId }) > 0;
        }

        public static int DeleteReceiedMessages(IList<long> receiveMessageIds)
        {
            if (receiveMessageIds == null || receiveMessageIds.Count == 0)
            {
                return 0;
            }
            return CommentDataProvider.Instance().DeleteReceivedMessages(receiveMessageIds);
        }

        public static bool PostMessageIsRead(long receiveMessageId)
        {
            return CommentDataProvider.Instance().PostMessageIsRead(receiveMessageId);
        }

        /// <summary>
        /// 当前登录用户收件箱中未读的短信数；未登录为 0
        /// </summary>
        public static int GetUnReadMessageNum()
        {
            // A user id of 0 or less counts as not logged in and returns 0 without a database
            // call.
            int userId = HiContext.Current.User.UserId;
            if (userId <= 0)
            {
                return 0;
            }
            return CommentDataProvider.Instance().GetUnReadMessageNum(userId);
        }

        #endregion
    }
}
