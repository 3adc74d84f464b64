namespace Lanvoza.Promotions.Components
{
    /// <summary>
    /// Outcome codes for coupon create, update and claim. Values are explicit or implicit ints:
    /// InvalidClaimCode=2, Disabled=3, OutOfTimes=4, OutOfExpiryDate=5; UnknowError is fixed at 99
    /// so new codes can go before it without renumbering.
    /// </summary>
    public enum CouponActionStatus
    {
        /// <summary>
        /// 创建代金做成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 促销卷名称重复
        /// </summary>
        DuplicateName = 1,

        /// <summary>
        /// 领取码不存在
        /// </summary>
        InvalidClaimCode,

        /// <summary>
        /// 优惠卷失效
        /// </summary>
        Disabled,

        /// <summary>
        /// 优惠卷领取达到最大值
        /// </summary>
        OutOfTimes,
        
        /// <summary>
        /// 优惠卷过期
        /// </summary>
        OutOfExpiryDate,

        /// <summary>
        /// 未知错误
        /// </summary>
        UnknowError = 99
    }
    /// <summary>
    /// Used as the coupon filter for GetCoupons. Values after New follow in order: Engaged=2,
    /// Overdue=3.
    /// </summary>
    public enum CouponType 
    {
        NotSet = 0,

        New = 1,

        Engaged,

        Overdue,

        /// <summary>
        /// 后台查询用的名称：未发放（Cupons）、已发放（Binding）、已过期（Expired）
        /// </summary>
        Cupons = New,

        Binding = Engaged,

        Expired = Overdue,
        /// <summary>
        /// 旧版的名称：Perceived（同 New），Engated、InProgress（同 Engaged），OverDue、Over（同 Overdue）
        /// </summary>
        Perceived = New,
        Engated = Engaged,
        InProgress = Engaged,
        OverDue = Overdue,
        Over = Overdue
    }
    
    /// <summary>
    /// Amount=0 and Percent=1 by position, so reordering the members changes any stored value.
    /// </summary>
    public enum DiscountValueType
    {
        /// <summary>
        /// 金额
        /// </summary>
        Amount,

        /// <summary>
        /// 百分比
        /// </summary>
        Percent,

        /// <summary>
        /// 减现：与 Amount 相同
        /// </summary>
        减现 = Amount,
        Modifier = Amount,
        DiscountValue = Amount,
        Money = Amount,
        Currency = Amount,
        Discount = Percent,
        PercentageValue = Percent,
        /// <summary>
        /// 旧版的名称：FixedValue、Price、ByMoney、Value（同 Amount），Rate、Scale、New（同 Percent）
        /// </summary>
        FixedValue = Amount,
        Price = Amount,
        ByMoney = Amount,
        Value = Amount,
        Rate = Percent,
        Scale = Percent,
        New = Percent
    }

    /// <summary>
    /// Codes are explicit, so they stay stable if members are reordered.
    /// </summary>
    public enum GiftActionStatus
    {
        UnknownError = UnknowError,
        /// <summary>
        /// 操作成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 赠品名称不能重复
        /// </summary>
        DuplicateName = 1,
        /// <summary>
        /// 赠品SKU不能重复
        /// </summary>
        DuplicateSKU = 2,
        /// <summary>
        /// 未知错误
        /// </summary>
        UnknowError = 99
    }

    /// <summary>
    /// Numbering starts at 4 for real types; NotSet=0 is the only lower value defined.
    /// </summary>
    public enum GiftTypes
    {
        VirtualGoods = Digit,
        NotSet = 0,
        /// <summary>
        /// 实物
        /// </summary>
        General = 4,
        /// <summary>
        /// 数字产品
        /// </summary>
        Digit = 5,
        /// <summary>
        /// 下载
        /// </summary>
        Download = 6,
        /// <summary>
        /// 订阅
        /// </summary>
        Subscribe = 7,
        /// <summary>
        /// 在线服务
        /// </summary>
        OnlineService = 8,
        /// <summary>
        /// 旧版的名称：None（同 NotSet），Digital、DigitalGift、RechargeableCard、RechargeablePhoneCard（同 Digit）
        /// </summary>
        None = NotSet,
        Digital = Digit,
        DigitalGift = Digit,
        RechargeableCard = Digit,
        RechargeablePhoneCard = Digit
    }

    /// <summary>
    /// No member has value 0, so a default-initialized GroupBuyStatus matches no named state.
    /// PopupGroupBuy casts the stored int directly, so these numbers must match the database.
    /// </summary>
    public enum GroupBuyStatus
    {
        /// <summary>
        /// 未开始
        /// </summary>
        NotStarted = 0,
        /// <summary>
        /// 进行中
        /// </summary>
        UnderWay = 1,
        /// <summary>
        /// 未处理(团购结束若团购数量未达到生成订单前的状态)
        /// </summary>
        EndUntreated = 2,
        /// <summary>
        /// 团购成功
        /// </summary>
        Success = 3,
        /// <summary>
        /// 团购失败
        /// </summary>
        Failed = 4
    }

    /// <summary>
    /// DuplicateName=1 and SameCondition=2 by position; SameCondition is the case IsConditionRepeat
    /// checks for.
    /// </summary>
    public enum PromoteActionStatus
    {
        TheSameCondition = SameCondition,
        SameConditionValue = SameCondition,
        ConditionExisted = SameCondition,
        /// <summary>
        /// 操作成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 促销活动重复
        /// </summary>
        DuplicateName,

        /// <summary>
        /// 同一前缀下满足条件重复
        /// </summary>
        SameCondition,

        /// <summary>
        /// 未知错误
        /// </summary>
        UnknowError = 99
    }

    /// <summary>
    /// DuplicateGift is 1 by position.
    /// </summary>
    public enum PromoteSalesGiftActionStatus
    {
        /// <summary>
        /// 操作成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 促销赠品重复
        /// </summary>
        DuplicateGift,

        /// <summary>
        /// 未知错误
        /// </summary>
        UnknowError = 99
    }

    /// <summary>
    /// DuplicateProduct is 1 by position.
    /// </summary>
    public enum PromoteSalesProductActionStatus
    {
        /// <summary>
        /// 操作成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 促销商品重复
        /// </summary>
        DuplicateProduct,

        /// <summary>
        /// 未知错误
        /// </summary>
        UnknowError = 99
    }

    /// <summary>
    /// In=0 and Out=1; 0 is the default, so an unset value means "included".
    /// </summary>
    public enum PromoteSalesProductType
    {
        QualifiedProduct = In,
        OrdinaryProduct = In,
        IncentiveProduct = Out,
        /// <summary>
        /// 旧版的名称：Include、AllProducts（同 In），DisInclude（同 Out）；写在 In 之前，ToString 仍给 In
        /// </summary>
        Include = In,
        AllProducts = In,
        DisInclude = Out,
        /// <summary>
        /// 参与
        /// </summary>
        In = 0,

        /// <summary>
        /// 排除
        /// </summary>
        Out,

        /// <summary>
        /// 活动包含的商品：与 In 相同
        /// </summary>
        Product = In
    }

    /// <summary>
    /// PopupPromoteSale unboxes the stored int straight to this enum, so the implicit values must
    /// stay fixed: Discount=2, Fee=3, Give=4, QuantityDiscount=5. Inserting a member in the middle
    /// shifts the later ones.
    /// </summary>
    public enum PromoteType
    {
        FreeFreight = Fee,
        BuyToSend = Give,
        Buy2Send = Give,
        NotSet = 0,

        /// <summary>
        /// 赠送
        /// </summary>
        Present = 1,

        /// <summary>
        /// 折扣
        /// </summary>
        Discount,

        /// <summary>
        /// 免邮
        /// </summary>
        Fee,
        /// <summary>
        /// 买几免几类型促销
        /// </summary>
        Give,
        /// <summary>
        /// 数量折扣
        /// </summary>
        QuantityDiscount,

        /// <summary>
        /// 不限类型（查询用）：与 NotSet 相同
        /// </summary>
        All = NotSet,

        /// <summary>
        /// 免运费：与 Fee 相同
        /// </summary>
        FeeFree = Fee,

        /// <summary>
        /// 按数量折扣：与 QuantityDiscount 相同
        /// </summary>
        ReturnQuantityDiscount = QuantityDiscount,
        /// <summary>
        /// 旧版的名称：Gifts（同 Present），ReductionFee（同 Fee），BuyGiveProduct、BuyOneSendSomething（同 Give），Discount2（同 QuantityDiscount）
        /// </summary>
        Gifts = Present,
        ReductionFee = Fee,
        BuyGiveProduct = Give,
        BuyOneSendSomething = Give,
        Discount2 = QuantityDiscount,
    }
}
