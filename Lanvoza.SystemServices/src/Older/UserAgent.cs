/*
 * Gives an agent's own-site values (expiry, domain approval, address, logo, footer, name,
 * description, theme) as flat properties over the inherited Settings object. Reads never create
 * anything: while Settings is null, each getter returns a fixed fallback. Every setter goes
 * through OwnSite, which installs a new SubSiteSettings the first time one is needed. Setting any
 * one value therefore brings the own site into being, and the other values start at that new
 * object's defaults.
 */
namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// An agent: a user with a row in Lanvoza_Agents holding the agent's own site. The own site is
    /// the user's Settings (the newer parts' name for it), made when one of its values is set.
    /// </summary>
    [Serializable]
    public class UserAgent : User
    {
        public DateTime Expires
        {
            // With no own site, the agent reads as expiring at the moment of the read, not at some
            // stored time.
            get { return this.Settings == null ? DateTime.Now : this.Settings.Expires; }
            set { this.OwnSite().Expires = value; }
        }

        public bool IsUrlBindApproved
        {
            get { return this.Settings != null && this.Settings.IsUrlBindApproved; }
            set { this.OwnSite().IsUrlBindApproved = value; }
        }

        public string SiteUrl
        {
            get { return this.Settings == null ? null : this.Settings.SiteUrl; }
            set { this.OwnSite().SiteUrl = value; }
        }

        public string LogoUrl
        {
            get { return this.Settings == null ? null : this.Settings.LogoUrl; }
            set { this.OwnSite().LogoUrl = value; }
        }

        public string Footer
        {
            get { return this.Settings == null ? null : this.Settings.Footer; }
            set { this.OwnSite().Footer = value; }
        }

        public string SiteName
        {
            get { return this.Settings == null ? null : this.Settings.SiteName; }
            set { this.OwnSite().SiteName = value; }
        }

        public string SiteDescription
        {
            get { return this.Settings == null ? null : this.Settings.SiteDescription; }
            set { this.OwnSite().SiteDescription = value; }
        }

        public string Theme
        {
            get { return this.Settings == null ? null : this.Settings.Theme; }
            set { this.OwnSite().Theme = value; }
        }

        /// <summary>
        /// Returns the existing Settings when there is one. Otherwise it hands a new
        /// SubSiteSettings to RefreshSettings and returns whatever Settings holds after that call.
        /// A second setter call then finds Settings set and changes the same object, so earlier
        /// values are kept.
        /// </summary>
        private SubSiteSettings OwnSite()
        {
            if (this.Settings == null)
            {
                this.RefreshSettings(new SubSiteSettings());
            }
            return this.Settings;
        }
    }
}
