/*
 * Freeze kinds: NotSet 0, BalanceDraw 1 and GroupPurchase 2.
 */
namespace Lanvoza.Common
{
    public enum FreezeTypes
    {
        NotSet,
        BalanceDraw,
        GroupPurchase
    }
}
