/*
 * Shipper record holding contact details, a region id and a default flag. Its properties only
 * store values and perform no validation.
 */
namespace Lanvoza.SalesManagement.Components
{
    public class ShippersInfo
    {
        public int ShipperId { get; set; }

        public bool IsDefault { get; set; }

        public string ShipperTag { get; set; }

        public string ShipperName { get; set; }

        public int RegionId { get; set; }

        public string Address { get; set; }

        public string TelPhone { get; set; }

        public string CellPhone { get; set; }

        public string Zipcode { get; set; }

        public string Remark { get; set; }
    }
}
