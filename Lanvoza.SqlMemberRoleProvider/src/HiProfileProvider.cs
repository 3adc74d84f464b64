/*
 * Scopes stored user profiles to the application name from the current site settings instead of a
 * fixed configured name.
 */
namespace Lanvoza.SqlMemberRoleProvider
{
    using System.Configuration.Provider;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Profile;

    public class HiProfileProvider : SqlProfileProvider
    {
        public HiProfileProvider()
        {
        }

        public override string ApplicationName
        {
            get
            {
                return (Lanvoza.SystemServices.HiContext.Current.SiteSettings.ApplicationName ?? base.ApplicationName);
            }
            set
            {
                // The getter returns this value only while the site setting is null.
                base.ApplicationName = value;
            }
        }
    }
}
