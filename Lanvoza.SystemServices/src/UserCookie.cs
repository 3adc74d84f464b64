namespace Lanvoza.SystemServices
{
    using System;
    using System.Web;

    /// <summary>
    /// Puts a user's sign-in (forms authentication) cookie on the response and takes it off again.
    /// </summary>
    public class UserCookie
    {
        private User user;

        public UserCookie(User user)
        {
            this.user = user;
        }

        public User User
        {
            get { return this.user; }
        }

        /// <summary>
        /// Adds the cookie to the response; with autoLogin it lasts the given number of days,
        /// otherwise it ends with the browser session.
        /// </summary>
        public void WriteCookie(HttpCookie cookie, int days, bool autoLogin)
        {
            if (cookie == null || HttpContext.Current == null)
            {
                return;
            }
            if (autoLogin)
            {
                cookie.Expires = DateTime.Now.AddDays(days);
            }
            cookie.HttpOnly = true;
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// Replaces the cookie on the client by an expired, empty one.
        /// </summary>
        public void DeleteCookie(HttpCookie cookie)
        {
            if (cookie == null || HttpContext.Current == null)
            {
                return;
            }
            HttpCookie expired = new HttpCookie(cookie.Name, string.Empty);
            expired.Path = cookie.Path;
            expired.Domain = cookie.Domain;
            expired.Expires = DateTime.Now.AddYears(-1);
            HttpContext.Current.Response.Cookies.Add(expired);
        }
    }
}
