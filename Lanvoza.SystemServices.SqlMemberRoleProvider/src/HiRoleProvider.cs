/*
 * Role provider whose application name comes from the current context's site settings, with the
 * base provider's name as fallback.
 */
namespace Lanvoza.SystemServices.SqlMemberRoleProvider
{
    using Lanvoza.SystemServices;

    public class HiRoleProvider : Lanvoza.SystemServices.Provider.SqlRoleProvider
    {
        public override string ApplicationName
        {
            get => 
                (HiContext.Current.SiteSettings.ApplicationName ?? base.ApplicationName);
            set
            {
                // The getter ignores this stored value unless the site setting is null.
                base.ApplicationName = value;
            }
        }
    }
}
