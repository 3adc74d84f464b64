/*
 * Option sets used by product import: one chooses how imported products are published, the other
 * how product types are handled.
 */
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Data.Common;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Shopping.Components;

namespace Lanvoza.Web.Management
{
    public enum PublishOption
    {
        /// <summary>
        /// InSale and InStock are aliases with the same values as Upselling (1) and PutInStorage
        /// (2), so either name compares equal to its pair.
        /// </summary>
        Upselling = 1,
        PutInStorage = 2,
        InSale = Upselling,
        InStock = PutInStorage
    }

	public enum ProductTypeImportOption
	{
		/// <summary>
		/// With no explicit values these are 0, 1 and 2.
		/// </summary>
		Add,
		Overwrite,
		Ignore
	}
}
