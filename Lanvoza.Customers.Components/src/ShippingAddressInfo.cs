/*
 * Holds one saved delivery address of a user, read by the address queries and sent field by field
 * to the address stored procedure.
 */
namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 收货地址
    /// </summary>
    public class ShippingAddressInfo
    {
        public int ShippingId { get; set; }

        public int UserId { get; set; }

        public int RegionId { get; set; }

        public string ShipTo { get; set; }

        public string Address { get; set; }

        public string Zipcode { get; set; }

        public string EmailAddress { get; set; }

        public string TelPhone { get; set; }

        public string CellPhone { get; set; }
    }
}
