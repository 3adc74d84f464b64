/*
 * Declares a sealed class with a private constructor, so it can be neither instantiated nor
 * derived from; it holds one static cache-key string.
 */
namespace Lanvoza.SalesManagement.Components
{
	using Lanvoza.Customers.Components;

	using Lanvoza.Promotions.Components;
	using System.Runtime.CompilerServices;
	using System.Data.Common;

    public sealed class PromoteProcessor
    {
        private static string cacheKey = "Lanvoza_PromoteSales";

        private PromoteProcessor()
        {
        }
    }
}
