// Domain types built once: these stood in Lanvoza.Common too; the copy built is the newer part's
// (Lanvoza.SalesManagement.Components, Lanvoza.Promotions.Components), so every file of the older parts
// (Lanvoza.SqlCommonDataProvider Lanvoza.Business Lanvoza.Common Lanvoza.Business.Controls Lanvoza.Backstage Lanvoza.SqlBackstageDataProvider Lanvoza.SqlBusinessDataProvider Lanvoza.Backstage.Controls, which all compile this file) names it there.
global using CalculateModeTypes = Lanvoza.SalesManagement.Components.CalculateModeTypes;
global using SelectModeTypes = Lanvoza.SalesManagement.Components.SelectModeTypes;
global using OrderActions = Lanvoza.SalesManagement.Components.OrderActions;
global using PaymentModeActionStatus = Lanvoza.SalesManagement.Components.PaymentModeActionStatus;
global using RankingsState = Lanvoza.SalesManagement.Components.RankingsState;
global using SaleStatisticsType = Lanvoza.SalesManagement.Components.SaleStatisticsType;
global using CouponActionStatus = Lanvoza.Promotions.Components.CouponActionStatus;
global using CouponType = Lanvoza.Promotions.Components.CouponType;
global using DiscountValueType = Lanvoza.Promotions.Components.DiscountValueType;
global using GiftTypes = Lanvoza.Promotions.Components.GiftTypes;
global using PromoteSalesProductType = Lanvoza.Promotions.Components.PromoteSalesProductType;
global using PromoteType = Lanvoza.Promotions.Components.PromoteType;

// Order, payment, shipping, price and promotion info classes built once, likewise.
global using LogisticsInfo = Lanvoza.SalesManagement.Components.LogisticsInfo;
global using OrderActionHistoryInfo = Lanvoza.SalesManagement.Components.OrderActionHistoryInfo;
global using OrderGiftInfo = Lanvoza.SalesManagement.Components.OrderGiftInfo;
global using OrderItemLookupListItemInfo = Lanvoza.SalesManagement.Components.OrderItemLookupListItemInfo;
global using OrderLookupItemInfo = Lanvoza.SalesManagement.Components.OrderLookupItemInfo;
global using OrderLookupListInfo = Lanvoza.SalesManagement.Components.OrderLookupListInfo;
global using OrderOptionInfo = Lanvoza.SalesManagement.Components.OrderOptionInfo;
global using PaymentModeInfo = Lanvoza.SalesManagement.Components.PaymentModeInfo;
global using ProductAgentPriceInfo = Lanvoza.SalesManagement.Components.ProductAgentPriceInfo;
global using ProductLookupListAgentPriceInfo = Lanvoza.SalesManagement.Components.ProductLookupListAgentPriceInfo;
global using ProductLookupListMemberPriceInfo = Lanvoza.SalesManagement.Components.ProductLookupListMemberPriceInfo;
global using ProductLookupListPriceSet = Lanvoza.SalesManagement.Components.ProductLookupListPriceSet;
global using ProductLookupListTempletPriceInfo = Lanvoza.SalesManagement.Components.ProductLookupListTempletPriceInfo;
global using ProductMemberPriceInfo = Lanvoza.SalesManagement.Components.ProductMemberPriceInfo;
global using ProductTempletPriceInfo = Lanvoza.SalesManagement.Components.ProductTempletPriceInfo;
global using SaleStatisticsQuery = Lanvoza.SalesManagement.Components.SaleStatisticsQuery;
global using ShippingFormulaInfo = Lanvoza.SalesManagement.Components.ShippingFormulaInfo;
global using ShippingModeGroupInfo = Lanvoza.SalesManagement.Components.ShippingModeGroupInfo;
global using ShippingModeInfo = Lanvoza.SalesManagement.Components.ShippingModeInfo;
global using ShippingModeRegionInfo = Lanvoza.SalesManagement.Components.ShippingModeRegionInfo;
global using ShippingRegionInfo = Lanvoza.SalesManagement.Components.ShippingRegionInfo;
global using ShippingAreaInfo = Lanvoza.SalesManagement.Components.ShippingAreaInfo;
global using CouponItemInfo = Lanvoza.Promotions.Components.CouponItemInfo;
global using CouponsQuery = Lanvoza.Promotions.Components.CouponsQuery;
global using GiftQuery = Lanvoza.Promotions.Components.GiftQuery;
global using PromoteSalesGiftInfo = Lanvoza.Promotions.Components.PromoteSalesGiftInfo;
global using PromoteSalesInfo = Lanvoza.Promotions.Components.PromoteSalesInfo;
global using PromoteSalesProductInfo = Lanvoza.Promotions.Components.PromoteSalesProductInfo;
global using PromoteSalesProductQuery = Lanvoza.Promotions.Components.PromoteSalesProductQuery;
global using PromoteSalesQuery = Lanvoza.Promotions.Components.PromoteSalesQuery;
