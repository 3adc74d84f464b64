/*
 * Renders an Image for User's avatar, or nothing. User falls back to HiContext.Current.User when
 * it is not set. The URL is AvatarUrl, or users/avatar.aspx with the user id when AvatarUrl is
 * empty and HasAvatar is true. Either way it is prefixed with the application path.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The avatar of User (the user of the request when none is set); nothing is rendered for a
    /// user without an avatar.
    /// </summary>
    public class UserAvatar : Image
    {
        private User user;

        public User User
        {
            get
            {
                if (this.user == null && HiContext.Current != null)
                {
                    return HiContext.Current.User;
                }
                return this.user;
            }
            set
            {
                this.user = value;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            User avatarUser = this.User;
            if (avatarUser == null)
            {
                return;
            }
            string url = avatarUser.AvatarUrl;
            if (string.IsNullOrEmpty(url) && avatarUser.HasAvatar)
            {
                url = "users/avatar.aspx?userid=" + avatarUser.UserId.ToString(CultureInfo.InvariantCulture);
            }
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            // Both forms are taken as relative to the application path, e.g. user 7 gives
            // ApplicationPath + "/users/avatar.aspx?userid=7".
            this.ImageUrl = Globals.ApplicationPath + "/" + url;
            // An AlternateText set by the page is kept; only an empty one becomes the username.
            if (string.IsNullOrEmpty(this.AlternateText))
            {
                this.AlternateText = avatarUser.Username;
            }
            base.Render(writer);
        }
    }
}
