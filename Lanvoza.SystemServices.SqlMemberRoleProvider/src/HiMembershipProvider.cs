/*
 * Membership provider whose application name comes from the current context's site settings, with
 * the base provider's name as fallback.
 */
namespace Lanvoza.SystemServices.SqlMemberRoleProvider
{
    using Lanvoza.SystemServices;

    public class HiMembershipProvider : Lanvoza.SystemServices.Provider.SqlMembershipProvider
    {
        public override string ApplicationName
        {
            get => 
                (HiContext.Current.SiteSettings.ApplicationName ?? base.ApplicationName);
            set
            {
                // A value set here is returned only while the site setting is null.
                base.ApplicationName = value;
            }
        }
    }
}
