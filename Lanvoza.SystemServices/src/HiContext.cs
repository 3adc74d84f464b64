namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Text;
    using System.Threading;
    using System.Web;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// What the site knows about the request being served: its user, the site settings, the agent
    /// site it came in on, the query string. One per request (kept in HttpContext.Items); a job
    /// running outside a request makes its own with Create().
    /// </summary>
    public sealed class HiContext
    {
        private const string DataKey = "Hi_ContextStore";

        [ThreadStatic]
        private static HiContext threadContext;

        private HttpContext httpContext;
        private NameValueCollection queryString;
        private User currentUser;
        private SiteSettings siteSettings;
        private SubSiteSettings agentSettings;
        private bool agentSettingsLoaded;
        private string rawUrl;
        private string siteUrl;

        private HiContext(HttpContext context)
        {
            this.httpContext = context;
            if (context != null)
            {
                this.queryString = new NameValueCollection(context.Request.QueryString);
                this.rawUrl = context.Request.RawUrl;
                this.siteUrl = context.Request.Url.Host;
            }
            else
            {
                this.queryString = new NameValueCollection();
            }
        }

        /// <summary>
        /// The context of the current request (made on first use), or of the current job thread.
        /// </summary>
        public static HiContext Current
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null)
                {
                    if (threadContext == null)
                    {
                        threadContext = new HiContext(null);
                    }
                    return threadContext;
                }
                HiContext hiContext = context.Items[DataKey] as HiContext;
                if (hiContext == null)
                {
                    hiContext = Create(context);
                }
                return hiContext;
            }
        }

        /// <summary>
        /// A context for work outside a request (jobs); it becomes Current on this thread.
        /// </summary>
        public static HiContext Create()
        {
            threadContext = new HiContext(null);
            return threadContext;
        }

        /// <summary>
        /// Makes the context of this request and keeps it in HttpContext.Items.
        /// </summary>
        public static HiContext Create(HttpContext context)
        {
            HiContext hiContext = new HiContext(context);
            if (context != null)
            {
                context.Items[DataKey] = hiContext;
            }
            return hiContext;
        }

        public HttpContext Context
        {
            get { return this.httpContext; }
        }

        public NameValueCollection QueryString
        {
            get { return this.queryString; }
        }

        public HiConfiguration Config
        {
            get { return HiConfiguration.GetConfig(); }
        }

        /// <summary>
        /// The settings of the site this request is for: the agent's own site on an agent request,
        /// else the main site.
        /// </summary>
        public SiteSettings SiteSettings
        {
            get
            {
                if (this.siteSettings == null)
                {
                    this.siteSettings = (this.AgentSettings != null) ? this.AgentSettings : SiteSettingsManager.GetMasterSettings(true);
                }
                return this.siteSettings;
            }
            set
            {
                this.siteSettings = value;
            }
        }

        /// <summary>
        /// The agent site bound to the requested host name, or null on the main site.
        /// </summary>
        public SubSiteSettings AgentSettings
        {
            get
            {
                if (!this.agentSettingsLoaded)
                {
                    this.agentSettingsLoaded = true;
                    if (!string.IsNullOrEmpty(this.siteUrl))
                    {
                        this.agentSettings = SiteSettingsManager.GetSubSiteSettings(this.siteUrl);
                    }
                }
                return this.agentSettings;
            }
        }

        /// <summary>
        /// True when the request came in on an agent's own site.
        /// </summary>
        public bool IsAgentRequest
        {
            get { return this.AgentSettings != null; }
        }

        /// <summary>
        /// The user id of the agent whose site served the request; 0 on the main site.
        /// </summary>
        public int AgentId
        {
            get { return this.IsAgentRequest ? this.AgentSettings.UserId : 0; }
        }

        /// <summary>
        /// The signed-in user, or the anonymous user.
        /// </summary>
        public User User
        {
            get
            {
                if (this.currentUser == null)
                {
                    this.currentUser = Users.GetUser();
                }
                return this.currentUser;
            }
            set
            {
                this.currentUser = value;
            }
        }

        /// <summary>
        /// The name the request is signed in under, or null.
        /// </summary>
        public string UserName
        {
            get
            {
                if (this.httpContext != null && this.httpContext.User != null && this.httpContext.User.Identity.IsAuthenticated)
                {
                    return this.httpContext.User.Identity.Name;
                }
                return null;
            }
        }

        /// <summary>
        /// The currency code chosen by the visitor (cookie "Currency"), or null.
        /// </summary>
        public string Currency
        {
            get
            {
                if (this.httpContext == null)
                {
                    return null;
                }
                HttpCookie cookie = this.httpContext.Request.Cookies["Currency"];
                return (cookie == null) ? null : cookie.Value;
            }
        }

        public string RawUrl
        {
            get { return this.rawUrl; }
            set { this.rawUrl = value; }
        }

        /// <summary>
        /// The requested host name, with its port where it is not the scheme's default.
        /// </summary>
        public string SiteUrl
        {
            get { return this.httpContext == null ? this.siteUrl : this.httpContext.Request.Url.Authority; }
        }

        /// <summary>
        /// "http://host[:port]" of the request.
        /// </summary>
        public string HostPath
        {
            get
            {
                if (this.httpContext == null)
                {
                    return "http://" + this.SiteSettings.SiteUrl;
                }
                return Globals.HostPath(this.httpContext.Request.Url);
            }
        }

        /// <summary>
        /// The page to go back to after signing in (query string ReturnUrl).
        /// </summary>
        public string ReturnUrl
        {
            get { return this.queryString["ReturnUrl"]; }
        }

        /// <summary>
        /// The page the admin frame opens (query string mainFrame).
        /// </summary>
        public string MainFrame
        {
            get { return this.queryString["mainFrame"]; }
        }

        /// <summary>
        /// The token of a password-reset link (query string token), or null.
        /// </summary>
        public string Token
        {
            get { return this.queryString["token"]; }
        }

        public int GetIntFromQueryString(string key, int defaultValue)
        {
            return Globals.SafeInt(this.queryString[key], defaultValue);
        }

        /// <summary>
        /// A new random code of the given length (digits and capital letters without look-alikes);
        /// its keyed hash (Cryptographer.CreateHash) is kept in the cookie VerifyCode for CheckVerifyCode.
        /// </summary>
        public string CreateVerifyCode(int length)
        {
            const string chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
            byte[] random = new byte[length];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(random);
            }
            StringBuilder builder = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                builder.Append(chars[random[i] % chars.Length]);
            }
            string code = builder.ToString();
            if (this.httpContext != null)
            {
                HttpCookie cookie = new HttpCookie("VerifyCode", Cryptographer.CreateHash(code.ToUpperInvariant()));
                cookie.HttpOnly = true;
                this.httpContext.Response.Cookies.Add(cookie);
            }
            return code;
        }

        /// <summary>
        /// True when the code matches the last one made by CreateVerifyCode for this visitor
        /// (letter case ignored); the kept code is then used up.
        /// </summary>
        public bool CheckVerifyCode(string verifyCode)
        {
            if (this.httpContext == null || string.IsNullOrEmpty(verifyCode))
            {
                return false;
            }
            HttpCookie cookie = this.httpContext.Request.Cookies["VerifyCode"];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
            {
                return false;
            }
            bool valid = string.Equals(cookie.Value, Cryptographer.CreateHash(verifyCode.Trim().ToUpperInvariant()), StringComparison.Ordinal);
            HttpCookie expired = new HttpCookie("VerifyCode", string.Empty);
            expired.Expires = DateTime.Now.AddDays(-1);
            this.httpContext.Response.Cookies.Add(expired);
            return valid;
        }
    }
}
