/*
 * Region record. CalcFreight takes the second comma-separated entry of Path as the city id when
 * Depth exceeds 1.
 */
namespace Lanvoza.SalesManagement.Components
{
    public class RegionInfo
    {
        public int? AreaId { get; set; }

        public int RegionId { get; set; }

        public int? ParentId { get; set; }

        public string RegionName { get; set; }

        public int DisplaySequence { get; set; }

        public string Path { get; set; }

        public int Depth { get; set; }
    }
}
