/*
 * Looks up a cart line, or one of its chosen options, for the current request's user. The agent
 * check runs before the member check, so a user flagged as both takes the agent path, and anyone
 * who is neither is served from the anonymous cart. The group-purchase pair ignores the user
 * entirely and reads by product alone.
 */
using System;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    /// <summary>
    /// 按当前用户（代理商、会员或匿名）取购物车中的商品及其属性
    /// </summary>
    public static class ShoppingCartHelper
    {
        public static ShoppingCartItemInfo GetCartItem(int productId)
        {
            User user = HiContext.Current.User;
            // Agent and member lookups are keyed by both productId and user.UserId; the anonymous
            // lookup passes only productId.
            if (user.IsAgent)
            {
                return CartDataProvider.Instance().GetCartItemByAgent(productId, user.UserId);
            }
            if (user.IsMember)
            {
                return CartDataProvider.Instance().GetCartItemByMember(productId, user.UserId);
            }
            return CartDataProvider.Instance().GetCartItemAnonymous(productId);
        }

        /// <summary>
        /// Same three-way choice as GetCartItem, with the option identified by cLListId and
        /// cLLItemId.
        /// </summary>
        public static ShoppingCartItemOptionInfo GetCartOption(int productId, int cLListId, int cLLItemId)
        {
            User user = HiContext.Current.User;
            if (user.IsAgent)
            {
                return CartDataProvider.Instance().GetCartOptionByAgent(productId, user.UserId, cLListId, cLLItemId);
            }
            if (user.IsMember)
            {
                return CartDataProvider.Instance().GetCartOptionByMember(productId, user.UserId, cLListId, cLLItemId);
            }
            return CartDataProvider.Instance().GetCartOptionAnonymous(productId, cLListId, cLLItemId);
        }

        public static ShoppingCartItemInfo GetCartItemGroupPurchase(int productId)
        {
            return CartDataProvider.Instance().GetCartItemGroupPurchase(productId);
        }

        public static ShoppingCartItemOptionInfo GetCartOptionGrouPurchase(int productId, int cLListId, int cLLItemId)
        {
            return CartDataProvider.Instance().GetCartOptionGrouPurchase(productId, cLListId, cLLItemId);
        }
    }
}
