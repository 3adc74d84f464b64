namespace Lanvoza.Web.Controls
{
    /// <summary>
    /// The admin pages' region picker: the chained region lists of RegionsSelectWithDropDownList,
    /// read and set through methods.
    /// </summary>
    public class RegionSelector : RegionsSelectWithDropDownList
    {
        /// <summary>
        /// The deepest region chosen, or null when none is.
        /// </summary>
        public int? GetSelectedRegionId()
        {
            this.EnsureChildControls();
            return this.SelectedRegionId;
        }

        /// <summary>
        /// Fills the lists down to the region and selects it; null leaves the lists as they are.
        /// </summary>
        public void SetSelectedRegionId(int? regionId)
        {
            this.EnsureChildControls();
            this.SelectedRegionId = regionId;
        }
    }
}
