/*
 * Holds one message left on an order: the order id, the text, the posting user and time, and three
 * independent visited flags, one each for agent, member and admin, so one party's view can be
 * recorded without touching the others.
 */
using System;

namespace Lanvoza.SalesManagement.Components
{
	public class OrderLeaveWord
	{
        private string orderId;
        public string OrderId
        {
            get { return this.orderId; }
            set { this.orderId = value; }
        }

        private string publishContent;
        public string PublishContent
        {
            get { return this.publishContent; }
            set { this.publishContent = value; }
        }

        private int userId;
        public int UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        private DateTime publishDate;
        public DateTime PublishDate
        {
            get { return this.publishDate; }
            set { this.publishDate = value; }
        }

        /// <summary>
        /// The three visited flags start false and are set separately; nothing here derives one
        /// from another.
        /// </summary>
        private bool isAgentVisited;
        public bool IsAgentVisited
        {
            get { return isAgentVisited; }
            set { isAgentVisited = value; }
        }

        private bool isMemberVisited;
        public bool IsMemberVisited
        {
            get { return isMemberVisited; }
            set { isMemberVisited = value; }
        }

        private bool isAdminVisited;
        public bool IsAdminVisited
        {
            get { return isAdminVisited; }
            set { isAdminVisited = value; }
        }
  }
}
