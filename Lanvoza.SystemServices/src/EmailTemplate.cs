namespace Lanvoza.SystemServices
{
    using System;
    using System.Net.Mail;

    /// <summary>
    /// A mail message that is either a queued email (EmailId) or the template of a kind of email
    /// (EmailType, with $...$ placeholders in subject and body).
    /// </summary>
    public class EmailTemplate : MailMessage
    {
        private Guid emailId;
        private string emailType;
        private string emailDescription;
        private string tagDescription;

        public Guid EmailId
        {
            get { return this.emailId; }
            set { this.emailId = value; }
        }

        public string EmailType
        {
            get { return this.emailType; }
            set { this.emailType = value; }
        }

        public string EmailDescription
        {
            get { return this.emailDescription; }
            set { this.emailDescription = value; }
        }

        /// <summary>
        /// What the template's $...$ placeholders stand for, as the back office shows it.
        /// </summary>
        public string TagDescription
        {
            get { return this.tagDescription; }
            set { this.tagDescription = value; }
        }
    }
}
