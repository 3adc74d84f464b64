/*
 * Reads shopping cart products and their option rows from the database through stored procedures.
 * There are separate procedures for agent, member and anonymous buyers and for group purchases.
 * Every lookup follows the same path: the helper's Database builds a stored-procedure command,
 * Int32 input parameters are added by name, and the command is run as a reader. Only the first
 * row, if any, goes to DataMapper to build the result, so a method returns null when its procedure
 * returns no rows. The group purchase product lookup is the only one that reads a second result
 * set, which it uses to fill the item's Options list.
 */
using System;
using System.Data;
using System.Data.Common;
using Lanvoza.Common;

namespace Lanvoza.SqlCommonDataProvider
{
    /// <summary>
    /// 购物车数据访问类
    /// </summary>
    public class Cart : CartDataProvider
    {
        /// <summary>
        /// The helper is created once per instance and used by every cart query.
        /// </summary>
        private DataHelperProvider dataHelper;

        /// <summary>
        /// Returns the instance set by the constructor. There is no setter, so the helper cannot be
        /// replaced after construction.
        /// </summary>
        public DataHelperProvider DataHelper
        {
            get { return dataHelper; }
        }

        /// <summary>
        /// Uses SqlDataHelper's parameterless constructor; the other constructor passes a provider
        /// name through instead.
        /// </summary>
        public Cart()
        {
            dataHelper = new SqlDataHelper();
        }

        /// <summary>
        /// The provider name is handed to SqlDataHelper unchanged; nothing here checks it for null
        /// or empty values.
        /// </summary>
        public Cart(string providerName)
        {
            dataHelper = new SqlDataHelper(providerName);
        }

        /// <summary>
        /// 获取购物车中代理商产品信息
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public override ShoppingCartItemInfo GetCartItemByAgent(int productId, int userId)
        {
            // The names given to AddInParameter must match the stored procedure's parameter names
            // for the values to bind.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_CartProduct_GetByAgent");
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            ShoppingCartItemInfo info = null;
            // The using block disposes the reader as soon as the first row has been handled,
            // including when mapping throws.
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                // Only the first row is mapped and any further rows are ignored. If the procedure
                // finds no matching cart product, info stays null and null is returned.
                if (reader.Read())
                {
                    info = DataMapper.PopupCartItem(reader);
                }
            }
            return info;
        }

        /// <summary>
        /// 获取购物车中会员产品信息
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public override ShoppingCartItemInfo GetCartItemByMember(int productId, int userId)
        {
            // Same shape as the agent lookup, differing only in the procedure called; ProductId
            // and UserId are again both sent.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_CartProduct_GetByMember");
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            ShoppingCartItemInfo info = null;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    info = DataMapper.PopupCartItem(reader);
                }
            }

            return info;
        }

        /// <summary>
        /// 获取购物车中匿名产品信息
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public override ShoppingCartItemInfo GetCartItemAnonymous(int productId)
        {
            // No UserId parameter is sent, so this procedure receives ProductId alone to find the
            // row.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_CartProduct_GetByAnonymous");
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            ShoppingCartItemInfo info = null;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    info = DataMapper.PopupCartItem(reader);
                }
            }
            return info;
        }

        /// <summary>
        /// 获取购物车代理商的商品属性
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="userId"></param>
        /// <param name="cLListId"></param>
        /// <param name="cLLItemId"></param>
        /// <returns></returns>
        public override ShoppingCartItemOptionInfo GetCartOptionByAgent(int productId, int userId, int cLListId, int cLLItemId)
        {
            ShoppingCartItemOptionInfo info = null;
            // Product, user and the two CLL ids are all sent together to select a single option
            // row. Null is returned when the procedure yields nothing.
            var command = dataHelper.Database.GetStoredProcCommand("sp_CartOption_GetByAgent");
            dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(command, "UserId", DbType.Int32, userId);
            dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32, cLListId);
            dataHelper.Database.AddInParameter(command, "CLLItemId", DbType.Int32, cLLItemId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    info = DataMapper.PopupCartItemOption(reader);
                }
            }
            return info;
        }

        /// <summary>
        /// 获取购物车会员的商品属性
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="userId"></param>
        /// <param name="cLListId"></param>
        /// <param name="cLLItemId"></param>
        /// <returns></returns>
        public override ShoppingCartItemOptionInfo GetCartOptionByMember(int productId, int userId, int cLListId, int cLLItemId)
        {
            ShoppingCartItemOptionInfo info = null;
            // Identical to the agent option lookup except for the procedure name, so both must be
            // changed together if the parameter set changes.
            var command = dataHelper.Database.GetStoredProcCommand("sp_CartOption_GetByMember");
            dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(command, "UserId", DbType.Int32, userId);
            dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32, cLListId);
            dataHelper.Database.AddInParameter(command, "CLLItemId", DbType.Int32, cLLItemId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    info = DataMapper.PopupCartItemOption(reader);
                }
            }
            return info;
        }

        /// <summary>
        /// 获取购物车匿名用户的商品属性
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="cLListId"></param>
        /// <param name="cLLItemId"></param>
        /// <returns></returns>
        public override ShoppingCartItemOptionInfo GetCartOptionAnonymous(int productId, int cLListId, int cLLItemId)
        {
            ShoppingCartItemOptionInfo info = null;
            // The anonymous variant drops UserId but keeps the product and both CLL ids.
            var command = dataHelper.Database.GetStoredProcCommand("sp_CartOption_GetByAnonymous");
            dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32, cLListId);
            dataHelper.Database.AddInParameter(command, "CLLItemId", DbType.Int32, cLLItemId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    info = DataMapper.PopupCartItemOption(reader);
                }
            }
            return info;
        }

        /// <summary>
        /// 获取团购商品信息及其属性
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public override ShoppingCartItemInfo GetCartItemGroupPurchase(int productId)
        {
            ShoppingCartItemInfo info = null;
            // Unlike the other lookups, this procedure is read as two result sets: the product row
            // first, then its option rows.
            var command = dataHelper.Database.GetStoredProcCommand("sp_CartProduct_GetByGroupPurchase");
            dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    // If the first result set is empty, info stays null and the method returns
                    // null without collecting any options.
                    info = DataMapper.PopupCartItem(reader);
                }

                // Moving to the second result set is required. Otherwise the loop below would keep
                // reading the product result set instead of the options.
                reader.NextResult();

                // The info != null test skips the option rows when no product was found. For
                // example, one product row followed by three option rows adds three entries to
                // Options.
                while (info != null && reader.Read())
                {
                    info.Options.Add(DataMapper.PopupCartItemOption(reader));
                }
            }
            return info;
        }

        /// <summary>
        /// 获取团购商品属性
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="cLListId"></param>
        /// <param name="cLLItemId"></param>
        /// <returns></returns>
        public override ShoppingCartItemOptionInfo GetCartOptionGrouPurchase(int productId, int cLListId, int cLLItemId)
        {
            ShoppingCartItemOptionInfo info = null;
            // Works like the anonymous option lookup but against the group purchase procedure. It
            // returns a single option, while GetCartItemGroupPurchase returns the product together
            // with all of its options.
            var command = dataHelper.Database.GetStoredProcCommand("sp_CartOption_GetByGroupPurchase");
            dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32, cLListId);
            dataHelper.Database.AddInParameter(command, "CLLItemId", DbType.Int32, cLLItemId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    // Only the first option row is mapped; null means the procedure returned no
                    // row for this product and id pair.
                    info = DataMapper.PopupCartItemOption(reader);
                }
            }
            return info;
        }
    }
}
