/*
 * Fills a NullableIntDropDownList, after the prompt text given to its base, with one item per
 * shipping area: the HTML-decoded name as text and AreaId in invariant culture as value.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.SystemServices;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The shipping areas regions are grouped in (Sales.GetShippingAreas).
    /// </summary>
    public class AreasDropDownList : NullableIntDropDownList
    {
        public AreasDropDownList()
            : base("--请选择--")
        {
        }

        protected override void AddItems()
        {
            foreach (ShippingAreaInfo area in Sales.GetShippingAreas())
            {
                this.Items.Add(new ListItem(Globals.HtmlDecode(area.Name), area.AreaId.ToString(CultureInfo.InvariantCulture)));
            }
        }
    }
}
