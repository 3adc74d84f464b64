namespace Lanvoza.Web.Controls
{
    using Lanvoza.SalesManagement.Components;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web.UI.WebControls;
    using RegionInfo = Lanvoza.SalesManagement.Components.RegionInfo;

    /// <summary>
    /// Every region (Sales.GetRegions), each after its parent and written with its parents' names
    /// ("广东，深圳"), so the text of the chosen item names the whole region.
    /// </summary>
    public class RegionsInfoDropDownList : NullableIntDropDownList
    {
        public RegionsInfoDropDownList()
            : base("--请选择--")
        {
        }

        protected override void AddItems()
        {
            this.AddRegions(null, string.Empty, Sales.GetMaxRegionLevel());
        }

        private void AddRegions(int? parentId, string parentName, int levels)
        {
            if (levels <= 0)
            {
                return;
            }
            IList<RegionInfo> regions = Sales.GetRegions(parentId);
            if (regions == null)
            {
                return;
            }
            foreach (RegionInfo region in regions)
            {
                string name = string.IsNullOrEmpty(parentName) ? region.RegionName : (parentName + "，" + region.RegionName);
                this.Items.Add(new ListItem(name, region.RegionId.ToString(CultureInfo.InvariantCulture)));
                this.AddRegions(region.RegionId, name, levels - 1);
            }
        }
    }
}
