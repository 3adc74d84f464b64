namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// An agent: a user with a row in Lanvoza_Agents holding the agent's own site.
    /// </summary>
    [Serializable]
    public class UserAgent : User
    {
        private DateTime expires = DateTime.Now;
        private bool isUrlBindApproved;
        private string siteUrl;
        private string logoUrl;
        private string footer;
        private string siteName;
        private string siteDescription;
        private string theme;

        public DateTime Expires
        {
            get { return this.expires; }
            set { this.expires = value; }
        }

        public bool IsUrlBindApproved
        {
            get { return this.isUrlBindApproved; }
            set { this.isUrlBindApproved = value; }
        }

        public string SiteUrl
        {
            get { return this.siteUrl; }
            set { this.siteUrl = value; }
        }

        public string LogoUrl
        {
            get { return this.logoUrl; }
            set { this.logoUrl = value; }
        }

        public string Footer
        {
            get { return this.footer; }
            set { this.footer = value; }
        }

        public string SiteName
        {
            get { return this.siteName; }
            set { this.siteName = value; }
        }

        public string SiteDescription
        {
            get { return this.siteDescription; }
            set { this.siteDescription = value; }
        }

        public string Theme
        {
            get { return this.theme; }
            set { this.theme = value; }
        }
    }
}
