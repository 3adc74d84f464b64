namespace Lanvoza.Common
{
    using System;

    /// <summary>
    /// A question a customer asked about a product, and the shop's reply.
    /// </summary>
    [Serializable]
    public class ProductConsultationInfo
    {
        private int consultationId;
        private int productId;
        private int userId;
        private string userName;
        private string consultationText;
        private DateTime consultationDate;
        private string userEmail;
        private string replyText;
        private DateTime? replyDate;
        private int? replyUserId;

        public int ConsultationId
        {
            get { return this.consultationId; }
            set { this.consultationId = value; }
        }

        public int ProductId
        {
            get { return this.productId; }
            set { this.productId = value; }
        }

        public int UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        public string ConsultationText
        {
            get { return this.consultationText; }
            set { this.consultationText = value; }
        }

        public DateTime ConsultationDate
        {
            get { return this.consultationDate; }
            set { this.consultationDate = value; }
        }

        public string UserEmail
        {
            get { return this.userEmail; }
            set { this.userEmail = value; }
        }

        public string ReplyText
        {
            get { return this.replyText; }
            set { this.replyText = value; }
        }

        public DateTime? ReplyDate
        {
            get { return this.replyDate; }
            set { this.replyDate = value; }
        }

        public int? ReplyUserId
        {
            get { return this.replyUserId; }
            set { this.replyUserId = value; }
        }
    }
}
