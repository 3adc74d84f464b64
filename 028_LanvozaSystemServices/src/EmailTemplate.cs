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
    }
}
