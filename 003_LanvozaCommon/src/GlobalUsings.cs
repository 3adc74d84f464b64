// Domain types built once (issue 8): these stood in Lanvoza.Common too; the copy built is the newer part's
// (036 Lanvoza.SalesManagement.Components, 022 Lanvoza.Promotions.Components), so every file of this part names it there.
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
