/*
 * Scopes roles to the application name from the current site settings, in the same way as the
 * membership and profile providers.
 */
namespace Lanvoza.SqlMemberRoleProvider
{
    using System.Configuration.Provider;
    using System.Security.Permissions;
    using System.Web.Hosting;
    using System.Web.Security;

    public class HiRoleProvider : SqlRoleProvider
    {
        public HiRoleProvider()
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
                // This value is read back only while the site setting is null.
                base.ApplicationName = value;
            }
        }

    }
}
