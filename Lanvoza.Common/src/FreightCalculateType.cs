/*
 * Freight calculation kinds, numbered zero to two in declaration order.
 */
namespace Lanvoza.Common
{
    public enum FreightCalculateType
    {
        FixedDistribution,
        Formula,
        Gateway
    }
}
