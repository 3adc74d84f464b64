using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Provider;

namespace Lanvoza.SystemServices.SqlMemberRoleProvider
{
	/// <summary>
	/// Defines the SqlRole Provider for the ASP.NET Roles
	/// </summary>
	public class HiRoleProvider : SqlRoleProvider
	{
		public HiRoleProvider()
		{

		}

		/// <summary>
		/// Roles are scoped by the current site's application name, falling back to the base
		/// provider's name when the site sets none.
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
