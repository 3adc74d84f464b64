/*
 * Resource kinds carry numeric codes grouped by hundreds: 1001 articles, 1101 help, 1201 affiches,
 * 1301 site tools, 1401 agents, 1501 members, 1601 price templates, 1701 products, 1801
 * promotions, 1901 orders.
 */
namespace Lanvoza.SystemServices
{
    using System.Runtime.CompilerServices;

    public enum ResourceObject
    {
        /// <summary>
        /// 0x3e9 is 1001; members inside a block count up by one.
        /// </summary>
        ArticleCategory = 0x3e9,
        Article = 0x3ea,
        HelpCategory = 0x44d,
        Help = 0x44e,
        Affiche = 0x4b1,
        IPBanning = 0x515,
        Vote = 0x516,
        AD = 0x517,
        FriendlyLink = 0x518,
        HotKeyword = 0x519,
        OnlineService = 0x51a,
        /// <summary>
        /// 客服项设置（同 OnlineService）
        /// </summary>
        CsProject = OnlineService,
        EmailTemplate = 0x51b,
        AgentialRank = 0x579,
        Agent = 0x57a,
        MemberRank = 0x5dd,
        Member = 0x5de,
        PriceTemplate = 0x641,
        ProductCategory = 0x6a5,
        Product = 0x6a6,
        Brand = 0x6a7,
        Supplier = 0x6a8,
        Gift = 0x709,
        Promote = 0x70a,
        Coupon = 0x70b,
        /// <summary>
        /// 向代理商发送优惠券（同 Coupon）
        /// </summary>
        SendRushAct = Coupon,
        OrderOption = 0x76d,
        Order = 0x76e,
        PaymentMethod = 0x76f,
        Currency = 0x770,
        Stat = 0x771,
        /// <summary>
        /// 0x7d1 is 2001, opening the last block, which ends at 2004.
        /// </summary>
        ShippingMethod = 0x7d1,
        Area = 0x7d2,
        Summary = 0x7d3,
        BalanceAccount = 0x7d4
    }
}
