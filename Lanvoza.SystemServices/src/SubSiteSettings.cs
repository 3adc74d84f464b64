namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// The own site of an agent (its name, logo, footer, url ... as in SiteSettings): bound to SiteUrl
    /// once approved (IsUrlBindApproved) and until Expires, both kept in SiteSettings.
    /// </summary>
    [Serializable]
    public class SubSiteSettings : SiteSettings
    {
        private int userId;
        private string userName;
        private string theme;
        private bool isShowTQServer;
        private string tqServices;

        /// <summary>
        /// A new own site is bound to no domain (not to the shop's SiteUrl) until one is approved.
        /// </summary>
        public SubSiteSettings()
        {
            this.SiteUrl = null;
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

        public string Theme
        {
            get { return this.theme; }
            set { this.theme = value; }
        }

        public bool IsShowTQServer
        {
            get { return this.isShowTQServer; }
            set { this.isShowTQServer = value; }
        }

        public string TQServices
        {
            get { return this.tqServices; }
            set { this.tqServices = value; }
        }
    }
}
