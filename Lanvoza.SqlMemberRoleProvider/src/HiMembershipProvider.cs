/*
 * Scopes the SQL membership provider's users to the application name in the current site settings,
 * which is read again on every access.
 */
namespace Lanvoza.SqlMemberRoleProvider
{
    using System.Runtime.Serialization.Formatters;
    using System.Web.Security;

    public class HiMembershipProvider : SqlMembershipProvider
    {
        public HiMembershipProvider()
        {
        }

        public override string ApplicationName
        {
            get
            {
                // A null setting falls back to the configured name.
                return (Lanvoza.SystemServices.HiContext.Current.SiteSettings.ApplicationName ?? base.ApplicationName);
            }
            set
            {
                base.ApplicationName = value;
            }
        }
    }
}
