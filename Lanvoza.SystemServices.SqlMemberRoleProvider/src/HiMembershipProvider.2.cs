using Lanvoza.SystemServices.Provider;
using Lanvoza.SystemServices;

namespace Lanvoza.SystemServices.SqlMemberRoleProvider
{
	/// <summary>
	/// Defines the SqlMembership Provider for the ASP.NET 2.0 membership API's
	/// </summary>
	public class HiMembershipProvider : SqlMembershipProvider
	{
		public HiMembershipProvider()
		{

		}

		/// <summary>
		/// The application name comes from the current site's settings, so each site keeps its own
		/// users; when the site sets none, the base provider's configured name applies.
		/// </summary>
		public override string ApplicationName
		{
			get
			{
				return HiContext.Current.SiteSettings.ApplicationName ?? base.ApplicationName;
			}
			set
			{
				base.ApplicationName = value;
			}
		}
	}
}
