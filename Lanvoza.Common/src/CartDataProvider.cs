/*
 * Declares the shopping-cart item and option lookups as abstract members, in member, agent,
 * anonymous and group-purchase variants. It supplies configuration-driven instance access: a
 * default built once in the static constructor, plus a HiCache entry per provider name.
 */
using System;
using System.Data.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.Common
{
    public abstract class CartDataProvider
    {
        private const string CartDataProviderName = "CartDataProvider";
        private static CartDataProvider _defaultInstance = null;
        public abstract ShoppingCartItemInfo GetCartItemByMember(int productId, int userId);

        public abstract ShoppingCartItemInfo GetCartItemByAgent(int productId, int userId);

        public abstract ShoppingCartItemInfo GetCartItemAnonymous(int productId);
        public abstract ShoppingCartItemOptionInfo GetCartOptionByMember(int productId, int userId, int cLListId, int cLLItemId);

        public abstract ShoppingCartItemOptionInfo GetCartOptionByAgent(int productId, int userId, int cLListId, int cLLItemId);

        public abstract ShoppingCartItemOptionInfo GetCartOptionAnonymous(int productId, int cLListId, int cLLItemId);
        public abstract ShoppingCartItemInfo GetCartItemGroupPurchase(int productId);
        public abstract ShoppingCartItemOptionInfo GetCartOptionGrouPurchase(int productId, int cLListId, int cLLItemId);

        /// <summary>
        /// Runs once, before the first use of any static member; an exception here surfaces as a
        /// TypeInitializationException on every later use of the type.
        /// </summary>
        static CartDataProvider()
        {
            CreateDefaultCommonProvider();
        }

        public static CartDataProvider Instance()
        {
            return _defaultInstance;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null provider; otherwise a cache hit returns without
        /// calling DataProviders.Invoke, and a miss builds and stores the result.
        /// </summary>
        public static CartDataProvider Instance(Provider dataProvider)
        {
            if (dataProvider == null)
            {
                throw new ArgumentNullException("dataProvider");
            }
            CartDataProvider instance = HiCache.Get(dataProvider.Name) as CartDataProvider;
            if (instance == null)
            {
                instance = DataProviders.Invoke(dataProvider) as CartDataProvider;
                HiCache.Max(dataProvider.Name, instance);
            }
            return instance;
        }

        private static void CreateDefaultCommonProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = config.Providers[CartDataProviderName] as Provider;
            // Uses DataProviders.CreateInstance, not the Invoke call that Instance(Provider)
            // makes, and does not go through HiCache.
            _defaultInstance = DataProviders.CreateInstance(dataProvider) as CartDataProvider;
        }
    }
}
