namespace Lanvoza.Common
{
    /// <summary>
    /// Carts store this as an int in ItemType, so renumbering breaks stored carts.
    /// </summary>
    public enum ProductType
    {
        NotSet,
        Common = 4,
        RechargeableCard = 5,
        Download = 6,
        Subscribe = 7,
        OnlineService = 8,

    }
}
