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
    public class RegionsInfoDropDownList : DropDownList
    {
        private bool allowNull = true;
        private string nullToDisplay = "--请选择--";

        /// <summary>
        /// With AllowNull a first item NullToDisplay stands for no choice (null).
        /// </summary>
        public bool AllowNull
        {
            get
            {
                return this.allowNull;
            }
            set
            {
                this.allowNull = value;
            }
        }

        public string NullToDisplay
        {
            get
            {
                return this.nullToDisplay;
            }
            set
            {
                this.nullToDisplay = value;
            }
        }

        public override void DataBind()
        {
            this.Items.Clear();
            if (this.AllowNull)
            {
                this.Items.Add(new ListItem(this.NullToDisplay, string.Empty));
            }
            this.AddRegions(null, string.Empty, Sales.GetMaxRegionLevel());
        }

        /// <summary>
        /// The chosen id, null for the empty item; setting an id that is not listed selects nothing.
        /// </summary>
        public new int? SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return value;
                }
                return null;
            }
            set
            {
                this.SelectedIndex = -1;
                string text = value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
                ListItem item = this.Items.FindByValue(text);
                if (item != null)
                {
                    item.Selected = true;
                }
            }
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
