/*
 * Holds the storefront's browse-side data shapes and a static facade over BrowseDataProvider.
 * FavoriteBrowseItem and ProductNotifyBrowseItem are plain mutable records filled through
 * constructors or setters. Of the two, only FavoriteBrowseItem derives a value, a saving computed
 * from its two prices. BrowseWizard's static methods forward their arguments to the object
 * returned by BrowseDataProvider.Instance(). Several of them first read HiContext.Current.User and
 * pick an agent, member or anonymous variant, testing IsAgent before IsMember.
 * GetRelatedAutoProductList goes through GetTopCategoryId, which calls GetProductDetails and
 * ProductCatalog.GetCategory, so each related-product lookup runs a product detail lookup first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Lanvoza.Common;
using Lanvoza.SystemServices;


namespace Lanvoza.Business
{
    /// <summary>
    /// 表示一个商城会员的收藏
    /// </summary>
    public class FavoriteBrowseItem
    {
         #region 构造函数
        /// <summary>
        /// Leaves every field at its default: ids are 0, and strings, stock, closing time and
        /// market price are null. SaveMoney therefore reports 0 until MarketPrice is set.
        /// </summary>
        public FavoriteBrowseItem() { }

        /// <summary>
        /// 初始化收藏实例
        /// </summary>
        /// <param name="favoriteId">收藏Id</param>
        /// <param name="productId">产品Id</param>
        /// <param name="userId">会员Id</param>
        /// <param name="tags">标签</param>
        /// <param name="remark">备注</param>
        /// <param name="productName">产品名称</param>
        /// <param name="salePrice">销售价</param>
        /// <param name="marketPrice">市场价</param>
        /// <param name="shortDescription">商品简单介绍</param>
        /// <param name="thumbnailsUrl">产品缩略图</param>
        /// <param name="auctionType">拍卖类型</param>
        /// <param name="stock">库存</param>
        /// <param name="closingTime">闭拍时间</param>
        public FavoriteBrowseItem(int favoriteId, int productId, int userId, string tags, string remark, string productName, decimal salePrice, decimal? marketPrice, string shortDescription, string thumbnailsUrl, AuctionType auctionType, int? stock, DateTime? closingTime)
        {
            // Copies each argument into its field with no validation, so null strings, negative
            // prices or a null stock are stored exactly as given.
            this.favoriteId = favoriteId;
            this.productId = productId;
            this.userId = userId;
            this.tags = tags;
            this.remark = remark;
            this.productName = productName;
            this.salePrice = salePrice;
            this.marketPrice = marketPrice;
            this.shortDescription = shortDescription;
            this.thumbnailsUrl = thumbnailsUrl;
            this.auctionType = auctionType;
            this.closingTime = closingTime;
            this.stock = stock;
        }

        #endregion

        /// <summary>
        /// 获取产品的库存
        /// </summary>
        public int? Stock
        { get { return stock; } set { stock = value; } }

        /// <summary>
        /// 获取产品的闭拍时间
        /// </summary>
        public DateTime? ClosingTime
        { get { return closingTime; } set { closingTime = value; } }

        /// <summary>
        /// 获取收藏Id
        /// </summary>
        public int FavoriteId
        {
            get { return favoriteId; }

            set { favoriteId = value; }
        }

        /// <summary>
        /// 获取产品Id
        /// </summary>
        public int ProductId
        {
            get { return productId; }

            set { productId = value; }
        }

        /// <summary>
        /// 获取会员Id
        /// </summary>
        public int UserId
        {
            get { return userId; }

            set { userId = value; }
        }

        /// <summary>
        /// 获取标签
        /// </summary>
        public string Tags
        {
            get { return tags; }

            set { tags = value; }
        }

        /// <summary>
        /// 获取备注
        /// </summary>
        public string Remark
        {
            get { return remark; }

            set { remark = value; }
        }

        /// <summary>
        /// 获取产品名称
        /// </summary>
        public string ProductName
        {
            get { return productName; }

            set { productName = value; }
        }
        
        /// <summary>
        /// 获取商品简单介绍
        /// </summary>
        public string ShortDescription
        {
            get { return shortDescription; }

            set { shortDescription = value; }
        }

        /// <summary>
        /// 获取产品销售价
        /// </summary>
        public decimal SalePrice
        {
            get { return salePrice; }

            set { salePrice = value; }
        }

        /// <summary>
        /// 获取产品市场价
        /// </summary>
        public decimal? MarketPrice
        {
            get { return marketPrice; }

            set { marketPrice = value; }
        }

        /// <summary>
        /// 获取产品缩略图
        /// </summary>
        public string ThumbnailsUrl
        {
            get { return thumbnailsUrl; }

            set { thumbnailsUrl = value; }
        }

        /// <summary>
        /// 获取拍卖类型
        /// </summary>
        public AuctionType AuctionType
        {
            get { return auctionType; }

            set { auctionType = value; }
        }

        /// <summary>
        /// 获取会员的节省
        /// </summary>
        public decimal SaveMoney
        {
            get
            {
                // A missing market price yields 0 rather than null. Otherwise the result is the
                // plain difference: a market price of 120.00 and a sale price of 99.50 give 20.50,
                // and a market price of 80 with a sale price of 100 gives -20.
                if (MarketPrice != null)
                    return MarketPrice.Value - SalePrice;
                return 0M;
            }
        }

        
        /// <summary>
        /// Backing fields for the properties above. Each property reads and writes its field
        /// directly, so no setter checks or normalises values.
        /// </summary>
        private int favoriteId;
        private int productId;
        private int userId;
        private string tags;
        private string remark;
        /// <summary>
        /// Stock and closingTime are nullable, so an item can carry no stock figure or closing time
        /// at all.
        /// </summary>
        private int? stock;
        private DateTime? closingTime;
        private string productName;
        private decimal salePrice;
        private decimal? marketPrice;
        private string shortDescription;
        private string thumbnailsUrl;
        private AuctionType auctionType;
    }

    /// <summary>
    /// 到货通知商品项
    /// </summary>
    public class ProductNotifyBrowseItem
    {
        #region 构造方法

        /// <summary>
        /// 初始化ProductNotifyBrowseItem的新实例
        /// </summary>
        public ProductNotifyBrowseItem()
        { }

        /// <summary>
        /// 初始化ProductNotifyBrowseItem的新实例
        /// </summary>
        /// <param name="productNotifyId">到货通知Id</param>
        /// <param name="productId">商品Id</param>
        /// <param name="email">邮箱</param>
        /// <param name="productName">商品名称</param>
        /// <param name="salePrice">销售价格</param>
        /// <param name="marketPrice">市场价格</param>
        /// <param name="shortDescription">商品简单介绍</param>
        /// <param name="thumbnailsUrl">商品缩略图图片地址</param>
        /// <param name="stock">商品库存</param>
        public ProductNotifyBrowseItem(int productNotifyId, int productId, string email, string productName, decimal salePrice, decimal marketPrice, string shortDescription, string thumbnailsUrl, int stock)
        {
            // The constructor takes a non-nullable market price and stock and widens them into
            // nullable fields. An instance built here therefore always has both values, while the
            // parameterless constructor leaves them null.
            this.productNotifyId = productNotifyId;
            this.productId = productId;
            this.email = email;
            this.productName = productName;
            this.salePrice = salePrice;
            this.marketPrice = marketPrice;
            this.shortDescription = shortDescription;
            this.thumbnailsUrl = thumbnailsUrl;
            this.stock = stock;
        }
        #endregion       

        /// <summary>
        /// 获取或设置到货通知Id
        /// </summary>
        public int ProductNotifyId
        {
            get { return productNotifyId; }
            set { productNotifyId = value; }
        }

        /// <summary>
        /// 获取或设置商品Id
        /// </summary>
        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        /// <summary>
        /// 获取或设置邮箱
        /// </summary>
        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        /// <summary>
        /// 获取或设置商品名称
        /// </summary>
        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        /// <summary>
        /// 获取或设置销售价格
        /// </summary>
        public decimal SalePrice
        {
            get { return salePrice; }
            set { salePrice = value; }
        }

        /// <summary>
        /// 获取或设置市场价格
        /// </summary>
        public decimal? MarketPrice
        {
            get { return marketPrice; }
            set { marketPrice = value; }
        }

        /// <summary>
        /// 获取或设置商品简单介绍
        /// </summary>
        public string ShortDescription
        {
            get { return shortDescription; }
            set { shortDescription = value; }
        }

        /// <summary>
        /// 获取或设置商品缩略图图片地址
        /// </summary>
        public string ThumbnailsUrl
        {
            get { return thumbnailsUrl; }
            set { thumbnailsUrl = value; }
        }

        /// <summary>
        /// 获取或设置商品的库存
        /// </summary>
        public int? Stock
        {
            get { return stock; }
            set { stock = value; }
        }        

        #region 私有变量
        /// <summary>
        /// Backing fields. Unlike FavoriteBrowseItem, this class derives nothing from them and
        /// carries no auction or closing-time data.
        /// </summary>
        private int productNotifyId;
        private int productId;
        private string email;
        private string productName;
        private decimal salePrice;
        private decimal? marketPrice;
        private string shortDescription;
        private string thumbnailsUrl;
        private int? stock;
        #endregion       

    }


    /// <summary>
    /// 表示一个商品消费引导操作接口
    /// </summary>
    public class BrowseWizard
    {
        /// <summary>
        /// 获得抢购商品列表
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>抢购商品列表</returns>
        public static RecordSet<int, ProductBrowseItem> GetPanicBuyingProductLists(ProductBrowseQuery query)
        {
            // A null query returns null instead of reaching the provider, so callers must handle a
            // null record set as well as an empty one.
            if (query == null)
                return null;

            // The query object is passed on unchanged, which leaves paging and filtering entirely
            // to the provider.
            return BrowseDataProvider.Instance().GetPanicBuyingProductLists(query);
        }

        /// <summary>
        /// 获得捆绑销售商品列表
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>捆绑销售商品列表</returns>
        public static DataSet GetPackageSalesProductLists(ProductBrowseQuery query)
        {
            // Uses the same null guard as the panic-buying list, but the bundle result comes back
            // as an untyped DataSet rather than a RecordSet.
            if (query == null)
                return null;

            return BrowseDataProvider.Instance().GetPackageSalesProductLists(query);
        }

        /// <summary>
        /// 获得团购商品列表
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns></returns>
        public static RecordSet<int, ProductBrowseItem> GetGroupPurchaseProductLists(ProductBrowseQuery query)
        {
            // Null guard matching the other promotion lists.
            if (query == null)
                return null;

            return BrowseDataProvider.Instance().GetGroupPurchaseProductLists(query);
        }

        /// <summary>
        /// 获得单一商品详细
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <returns></returns>
        public static ProductBrowseItem GetProductDetails(int productId)
        {
            // The current request's user decides which provider query runs. Agents are tested
            // first, so a user flagged as both agent and member gets the agent variant, and anyone
            // who is neither falls through to the anonymous query.
            User user = HiContext.Current.User;
            if (user.IsAgent)
            {
                // The agent and member variants also receive the user's id, while the anonymous
                // variant gets only the product id.
                return BrowseDataProvider.Instance().GetProductDetailsByAgent(productId, user.UserId);
            }
            if (user.IsMember)
            {
                return BrowseDataProvider.Instance().GetProductDetailsByMember(productId, user.UserId);
            }

            return BrowseDataProvider.Instance().GetProductDetailsForAnonymous(productId);
        }

        /// <summary>
        /// 获得指定产品扩展项列表

        /// </summary>
        /// <param name="cLListId">产品扩展分类Id</param>
        /// <returns>产品扩展项列表</returns>
        public static IList<CustomerLookupItemInfo> GetCustomerLookupItems(int cLListId)
        {
            // Plain pass-through with no role check, so every user gets the same lookup items for
            // a given list id.
            return BrowseDataProvider.Instance().GetCustomerLookupItems(cLListId);
        }

        /// <summary>
        /// 获得指定的产品扩展项对象

        /// </summary>
        /// <param name="cLLItemId">产品扩展项Id</param>
        /// <returns>产品扩展项对象</returns>
        public static CustomerLookupItemInfo GetCustomerLookupItem(int cLLItemId)
        {
            return BrowseDataProvider.Instance().GetCustomerLookupItem(cLLItemId);
        }

        /// <summary>
        /// 获得帮助
        /// </summary>
        /// <returns>帮助数据集</returns>
        public static DataSet GetHelps()
        {
            // Returns the provider's help DataSet unchanged, with no role or user filtering
            // applied here.
            return BrowseDataProvider.Instance().GetHelps();
        }

        /// <summary>
        /// 获得友情链接列表
        /// </summary>
        /// <returns>友情链接列表</returns>
        public static IList<FriendlyLinksInfo> GetFriendlyLinkList()
        {
            return BrowseDataProvider.Instance().GetFriendlyLinkList();
        }

        /// <summary>
        /// 获得在线投票
        /// </summary>
        /// <returns></returns>
        public static DataSet GetVoteList()
        {
            return BrowseDataProvider.Instance().GetVoteList();
        }
        /// <summary>
        /// Forwards the vote item id and returns the provider's integer result. No user or
        /// repeat-vote check is made at this level.
        /// </summary>
        public static int Vote(long voteItemId)
        {
            return BrowseDataProvider.Instance().Vote(voteItemId);
        }

        
        /// <summary>
        /// 获得专题商品集合
        /// </summary>
        /// <param name="state">商品状态枚举</param>
        /// <param name="displayNumber">显示条数</param>
        /// <param name="pagin">分页</param>
        /// <param name="classId">商品分类Id</param>
        /// <returns>返回查询后的结果集</returns>
        public static IList<ProductBrowseItem> GetSubjectList(ProductState state, int? displayNumber, Pagination pagin, int? classId)
        {
            // Here the role only selects the provider method. Unlike GetProductDetails, the user
            // id is not passed, so the variants differ in which query runs, not in which user it
            // is for.
            User user = HiContext.Current.User;
            if (user.IsAgent)
            {
                return BrowseDataProvider.Instance().GetSubjectListForAgent(state, displayNumber, pagin, classId);
            }
            if (user.IsMember)
            {
                return BrowseDataProvider.Instance().GetSubjectListForMember(state, displayNumber, pagin, classId);
            }

            return BrowseDataProvider.Instance().GetSubjectListForAnonymous(state, displayNumber, pagin, classId);
        }

        /// <summary>
        /// 获得销售排行前n的商品列表
        /// </summary>
        /// <param name="state">排行榜枚举</param>
        /// <param name="displayNumber">显示条数</param>
        /// <returns>返回查询后的结果集</returns>
        public static IList<ProductBrowseItem> GetSaleTopProductList(RankingsState state, int? displayNumber)
        {
            // Follows the same agent, then member, then anonymous order as the other role-aware
            // lookups. The ranking state and count pass through unchanged, including a null
            // displayNumber.
            User user = HiContext.Current.User;

            if (user.IsAgent)
            {
                return BrowseDataProvider.Instance().GetSaleTopProductListForAgent(state, displayNumber);
            }
            if (user.IsMember)
            {
                return BrowseDataProvider.Instance().GetSaleTopProductListForMember(state, displayNumber);
            }
            return BrowseDataProvider.Instance().GetSaleTopProductListForAnonymous(state, displayNumber);
        }

        /// <summary>
        /// 获得指定系列专题的商品列表
        /// </summary>
        /// <param name="productListId">商品系列Id</param>
        /// <param name="displayNumber">显示条数</param>
        /// <returns>返回查询后的结果集</returns>
        public static IList<ProductBrowseItem> GetProductListItems(int productListId, int? displayNumber)
        {
            // Role dispatch without the user id; productListId and displayNumber are forwarded as
            // given.
            User user = HiContext.Current.User;
            if (user.IsAgent)
            {
                return BrowseDataProvider.Instance().GetProductListItemsForAgent(productListId, displayNumber);
            }
            if (user.IsMember)
            {
                return BrowseDataProvider.Instance().GetProductListItemsForMember(productListId, displayNumber);
            }

            return BrowseDataProvider.Instance().GetProductListItemsForAnonymous(productListId, displayNumber);
        }

        /// <summary>
        /// 获得商品列表
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>商品列表</returns>
        public static RecordSet<int, ProductBrowseItem> GetBrowseList(ProductBrowseQuery query)
        {
            // There is no null check here, unlike the promotion lists, so the query reaches
            // whichever role variant is chosen exactly as the caller supplied it.
            User user = HiContext.Current.User;
            if (user.IsAgent)
            {
                return BrowseDataProvider.Instance().GetBrowseListByAgent(query);
            }
            if (user.IsMember)
            {
                return BrowseDataProvider.Instance().GetBrowseListByMember(query);
            }

            return BrowseDataProvider.Instance().GetBroweListByAnonymous(query);

        }

        /// <summary>
        /// 根据商品分类ID获取商品规格数据。
        /// </summary>
        /// <param name="categoryId">商品分类ID</param>
        /// <returns>返回指定商品分类的商品规格列表</returns>
        public static DataSet GetProductAttributeByCategory(int categoryId)
        {
            // Attribute data is looked up by category alone, with no role dispatch.
            return BrowseDataProvider.Instance().GetProductAttributeByCategory(categoryId);
        }

        /// <summary>
        /// 根据商品分类ID和规格值获取商品。
        /// </summary>
        /// <param name="categoryId">商品分类ID</param>
        /// <param name="value">商品类型</param>
        /// <returns>返回指定商品分类的商品规格列表</returns>
        public static DataSet GetProductAttributeByCategoryAndValue(int categoryId, string value)
        {
            // The value string is forwarded as given alongside the category id; an empty or null
            // value is not intercepted here.
            return BrowseDataProvider.Instance().GetProductAttributeByCategoryAndValue(categoryId, value);
        }

        /// <summary>
        /// 获得某种商品的相关商品
        /// </summary>
        /// <param name="productId">某种商品的Id</param>
        /// <param name="maxnum">现实的条数</param>
        /// <returns>相关商品</returns>
        public static DataSet GetRelatedProductList(int productId,int maxnum)
        {
            // The agent and member variants receive the user id and the anonymous one does not;
            // maxnum is forwarded unchecked.
            User user = HiContext.Current.User;
            if (user.IsAgent)
            {
                return BrowseDataProvider.Instance().GetRelatedProductsByAgent(productId, user.UserId,maxnum);
            }
            if (user.IsMember)
            {
                return BrowseDataProvider.Instance().GetRelatedProductsByMember(productId, user.UserId, maxnum);
            }

            return BrowseDataProvider.Instance().GetRelatedProductsByAnonymous(productId, maxnum);

        }

        /// <summary>
        /// 获得某种商品的相关商品
        /// </summary>
        /// <param name="productId">某种商品的Id</param>
        /// <param name="maxnum">现实的条数</param>
        /// <returns>相关商品</returns>
        public static DataSet GetRelatedAutoProductList(int productId, int maxnum)
        {
            // The product's top-level category becomes the only filter on a fresh query, so
            // related products are drawn from that root category. GetTopCategoryId returns 0 when
            // the category is not found, and that 0 is then used as the CategoryId.
            int topCategoryId=GetTopCategoryId(productId);
            ProductBrowseQuery query = new ProductBrowseQuery();
            query.CategoryId = topCategoryId;
            // The user is read after the category lookup, which has already run the role-aware
            // GetProductDetails for the same request user.
            User user = HiContext.Current.User;
            if (user.IsAgent)
            {
                return BrowseDataProvider.Instance().GetRelatedAutoProductsByAgent(productId, user.UserId,query, maxnum);
            }
            if (user.IsMember)
            {
                return BrowseDataProvider.Instance().GetRelatedAutoProductsByMember(productId, user.UserId,query, maxnum);
            }

            return BrowseDataProvider.Instance().GetRelatedAutoProductsByAnonymous(productId,query, maxnum);

        }

        /// <summary>
        /// 取得一级分类Id
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static int GetTopCategoryId(int productId)
        {
            // Uses the role-aware detail lookup, so the product is resolved the way the current
            // user would see it.
            ProductBrowseItem productBrowseItem = BrowseWizard.GetProductDetails(productId);
            CategoryInfo category = ProductCatalog.GetCategory(productBrowseItem.CategoryId);
            // An unknown category id yields 0 instead of an exception.
            if (category == null)
                return 0;

            // A depth-1 category is returned as is. For deeper categories the id comes from the
            // text before the first comma in Path. For example, Path "3,17,42" gives the substring
            // "3", which is converted by Globals.SafeInt with 0 as its second argument.
            if (category.Depth == 1)
                return category.CategoryId;
            else
                return Globals.SafeInt(category.Path.Substring(0, category.Path.IndexOf(",")), 0);
        }



        /// <summary>
        /// 获得商品信息列表
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>商品信息列表</returns>
        public static RecordSet<int, ProductBrowseItem> GetProductExpandList(ProductBrowseQuery query)
        {
            // Same agent-first dispatch, with the query forwarded as given.
            User user = HiContext.Current.User;
            if (user.IsAgent)
            {
                return BrowseDataProvider.Instance().GetProductExpandListByAgent(query);
            }
            if (user.IsMember)
            {
                return BrowseDataProvider.Instance().GetProductExpandListByMember(query);
            }
            return BrowseDataProvider.Instance().GetProductExpandListByAnonymous(query);
        }

        /// <summary>
        /// 获得促销商品列表
        /// </summary>
        /// <returns></returns>
        public static IList<PromoteSalesInfo> GetPromoteSales()
        {
            // The promotion list does not depend on the user's role and is returned exactly as the
            // provider builds it.
            return BrowseDataProvider.Instance().GetPromoteSales();
        }

        /// <summary>
        /// 添加到货通知商品
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="email"></param>
        /// <returns></returns>
        public static int AddProductNotify(int productId,string email)
        {
            // Forwards the product id and email without checking them and returns the provider's
            // integer result.
            return BrowseDataProvider.Instance().AddProductNotify(productId,email);
        }
    }
}
