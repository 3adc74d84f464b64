namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class RolePermissions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal RolePermissions() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.RolePermissions", System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string IDS_ErrorMessage_NoGroup {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NoGroup", resourceCulture);
            }
        }
        
        internal static string IDS_Field_AccountSummary {
            get {
                return ResourceManager.GetString("IDS_Field_AccountSummary", resourceCulture);
            }
        }
        
        internal static string IDS_Field_AddAffiche {
            get {
                return ResourceManager.GetString("IDS_Field_AddAffiche", resourceCulture);
            }
        }
        
        internal static string IDS_Field_AddArticle {
            get {
                return ResourceManager.GetString("IDS_Field_AddArticle", resourceCulture);
            }
        }
        
        internal static string IDS_Field_AddCoupon {
            get {
                return ResourceManager.GetString("IDS_Field_AddCoupon", resourceCulture);
            }
        }
        
        internal static string IDS_Field_AddGift {
            get {
                return ResourceManager.GetString("IDS_Field_AddGift", resourceCulture);
            }
        }
        
        internal static string IDS_Field_AddHelp {
            get {
                return ResourceManager.GetString("IDS_Field_AddHelp", resourceCulture);
            }
        }
        
        internal static string IDS_Field_AddPaymentMode {
            get {
                return ResourceManager.GetString("IDS_Field_AddPaymentMode", resourceCulture);
            }
        }
        
        internal static string IDS_Field_AdvPositions {
            get {
                return ResourceManager.GetString("IDS_Field_AdvPositions", resourceCulture);
            }
        }
        
        internal static string IDS_Field_AfficheList {
            get {
                return ResourceManager.GetString("IDS_Field_AfficheList", resourceCulture);
            }
        }
        
        internal static string IDS_Field_AgentialRanks {
            get {
                return ResourceManager.GetString("IDS_Field_AgentialRanks", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Areas {
            get {
                return ResourceManager.GetString("IDS_Field_Areas", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ArticleCategories {
            get {
                return ResourceManager.GetString("IDS_Field_ArticleCategories", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ArticleList {
            get {
                return ResourceManager.GetString("IDS_Field_ArticleList", resourceCulture);
            }
        }
        
        internal static string IDS_Field_BalanceDetails {
            get {
                return ResourceManager.GetString("IDS_Field_BalanceDetails", resourceCulture);
            }
        }
        
        internal static string IDS_Field_BalanceDetailsStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_BalanceDetailsStatistics", resourceCulture);
            }
        }
        
        internal static string IDS_Field_BalanceDrawRequest {
            get {
                return ResourceManager.GetString("IDS_Field_BalanceDrawRequest", resourceCulture);
            }
        }
        
        internal static string IDS_Field_BalanceDrawRequestStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_BalanceDrawRequestStatistics", resourceCulture);
            }
        }
        
        internal static string IDS_Field_BalanceFreezeDetails {
            get {
                return ResourceManager.GetString("IDS_Field_BalanceFreezeDetails", resourceCulture);
            }
        }
        
        internal static string IDS_Field_BrandCategories {
            get {
                return ResourceManager.GetString("IDS_Field_BrandCategories", resourceCulture);
            }
        }
        
        internal static string IDS_Field_CnzzStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_CnzzStatistics", resourceCulture);
            }
        }
        
        internal static string IDS_Field_CnzzStatisticsSet {
            get {
                return ResourceManager.GetString("IDS_Field_CnzzStatisticsSet", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Content {
            get {
                return ResourceManager.GetString("IDS_Field_Content", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Content01 {
            get {
                return ResourceManager.GetString("IDS_Field_Content01", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Content02 {
            get {
                return ResourceManager.GetString("IDS_Field_Content02", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Content03 {
            get {
                return ResourceManager.GetString("IDS_Field_Content03", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Coupons {
            get {
                return ResourceManager.GetString("IDS_Field_Coupons", resourceCulture);
            }
        }
        
        internal static string IDS_Field_CreateShippingMode {
            get {
                return ResourceManager.GetString("IDS_Field_CreateShippingMode", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Currencys {
            get {
                return ResourceManager.GetString("IDS_Field_Currencys", resourceCulture);
            }
        }
        
        internal static string IDS_Field_DateTimeSettings {
            get {
                return ResourceManager.GetString("IDS_Field_DateTimeSettings", resourceCulture);
            }
        }
        
        internal static string IDS_Field_DeductRequestDetails {
            get {
                return ResourceManager.GetString("IDS_Field_DeductRequestDetails", resourceCulture);
            }
        }
        
        internal static string IDS_Field_EmailSettings {
            get {
                return ResourceManager.GetString("IDS_Field_EmailSettings", resourceCulture);
            }
        }
        
        internal static string IDS_Field_EmailTemplets {
            get {
                return ResourceManager.GetString("IDS_Field_EmailTemplets", resourceCulture);
            }
        }
        
        internal static string IDS_Field_EmailToUser {
            get {
                return ResourceManager.GetString("IDS_Field_EmailToUser", resourceCulture);
            }
        }
        
        internal static string IDS_Field_FeedBack {
            get {
                return ResourceManager.GetString("IDS_Field_FeedBack", resourceCulture);
            }
        }
        
        internal static string IDS_Field_FeedBack01 {
            get {
                return ResourceManager.GetString("IDS_Field_FeedBack01", resourceCulture);
            }
        }
        
        internal static string IDS_Field_FeedBack02 {
            get {
                return ResourceManager.GetString("IDS_Field_FeedBack02", resourceCulture);
            }
        }
        
        internal static string IDS_Field_FeedBack03 {
            get {
                return ResourceManager.GetString("IDS_Field_FeedBack03", resourceCulture);
            }
        }
        
        internal static string IDS_Field_FriendlyLinks {
            get {
                return ResourceManager.GetString("IDS_Field_FriendlyLinks", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Gifts {
            get {
                return ResourceManager.GetString("IDS_Field_Gifts", resourceCulture);
            }
        }
        
        internal static string IDS_Field_HelpCategories {
            get {
                return ResourceManager.GetString("IDS_Field_HelpCategories", resourceCulture);
            }
        }
        
        internal static string IDS_Field_HelpList {
            get {
                return ResourceManager.GetString("IDS_Field_HelpList", resourceCulture);
            }
        }
        
        internal static string IDS_Field_IntegrationForum {
            get {
                return ResourceManager.GetString("IDS_Field_IntegrationForum", resourceCulture);
            }
        }
        
        internal static string IDS_Field_IPBannings {
            get {
                return ResourceManager.GetString("IDS_Field_IPBannings", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageAgents {
            get {
                return ResourceManager.GetString("IDS_Field_ManageAgents", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageCategories {
            get {
                return ResourceManager.GetString("IDS_Field_ManageCategories", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageHotKeywords {
            get {
                return ResourceManager.GetString("IDS_Field_ManageHotKeywords", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageLeaveComments {
            get {
                return ResourceManager.GetString("IDS_Field_ManageLeaveComments", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageLogs {
            get {
                return ResourceManager.GetString("IDS_Field_ManageLogs", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageMembers {
            get {
                return ResourceManager.GetString("IDS_Field_ManageMembers", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageMembersUp {
            get {
                return ResourceManager.GetString("IDS_Field_ManageMembersUp", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageOrder {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrder", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageOrderConfirm {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderConfirm", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageOrderFinished {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderFinished", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageOrderRefund {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderRefund", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageOrderRemark {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderRemark", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageOrderSendedGoods {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderSendedGoods", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageOrderSendingGoods {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderSendingGoods", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageOrderWords {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderWords", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageProducts {
            get {
                return ResourceManager.GetString("IDS_Field_ManageProducts", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Managers {
            get {
                return ResourceManager.GetString("IDS_Field_Managers", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageThemes {
            get {
                return ResourceManager.GetString("IDS_Field_ManageThemes", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageUsers {
            get {
                return ResourceManager.GetString("IDS_Field_ManageUsers", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageUsers01 {
            get {
                return ResourceManager.GetString("IDS_Field_ManageUsers01", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageUsers011 {
            get {
                return ResourceManager.GetString("IDS_Field_ManageUsers011", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ManageUsers02 {
            get {
                return ResourceManager.GetString("IDS_Field_ManageUsers02", resourceCulture);
            }
        }
        
        internal static string IDS_Field_MemberRanking {
            get {
                return ResourceManager.GetString("IDS_Field_MemberRanking", resourceCulture);
            }
        }
        
        internal static string IDS_Field_MemberRanks {
            get {
                return ResourceManager.GetString("IDS_Field_MemberRanks", resourceCulture);
            }
        }
        
        internal static string IDS_Field_OnlineService {
            get {
                return ResourceManager.GetString("IDS_Field_OnlineService", resourceCulture);
            }
        }
        
        internal static string IDS_Field_OrderLookupLists {
            get {
                return ResourceManager.GetString("IDS_Field_OrderLookupLists", resourceCulture);
            }
        }
        
        internal static string IDS_Field_PaymentModes {
            get {
                return ResourceManager.GetString("IDS_Field_PaymentModes", resourceCulture);
            }
        }
        
        internal static string IDS_Field_PriceChange {
            get {
                return ResourceManager.GetString("IDS_Field_PriceChange", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ProductBatchUpload {
            get {
                return ResourceManager.GetString("IDS_Field_ProductBatchUpload", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ProductCatalog {
            get {
                return ResourceManager.GetString("IDS_Field_ProductCatalog", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ProductCatalog01 {
            get {
                return ResourceManager.GetString("IDS_Field_ProductCatalog01", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ProductCatalog02 {
            get {
                return ResourceManager.GetString("IDS_Field_ProductCatalog02", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ProductConsultationsManage {
            get {
                return ResourceManager.GetString("IDS_Field_ProductConsultationsManage", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ProductDown {
            get {
                return ResourceManager.GetString("IDS_Field_ProductDown", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ProductReviewsManage {
            get {
                return ResourceManager.GetString("IDS_Field_ProductReviewsManage", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ProductSaleRanking {
            get {
                return ResourceManager.GetString("IDS_Field_ProductSaleRanking", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ProductSaleStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_ProductSaleStatistics", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ProductTypes {
            get {
                return ResourceManager.GetString("IDS_Field_ProductTypes", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ProductUnclassified {
            get {
                return ResourceManager.GetString("IDS_Field_ProductUnclassified", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ProductUp {
            get {
                return ResourceManager.GetString("IDS_Field_ProductUp", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Promote {
            get {
                return ResourceManager.GetString("IDS_Field_Promote", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Promote01 {
            get {
                return ResourceManager.GetString("IDS_Field_Promote01", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Promote02 {
            get {
                return ResourceManager.GetString("IDS_Field_Promote02", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Promote03 {
            get {
                return ResourceManager.GetString("IDS_Field_Promote03", resourceCulture);
            }
        }
        
        internal static string IDS_Field_PromoteAdd {
            get {
                return ResourceManager.GetString("IDS_Field_PromoteAdd", resourceCulture);
            }
        }
        
        internal static string IDS_Field_PromoteSales {
            get {
                return ResourceManager.GetString("IDS_Field_PromoteSales", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ReceivedMessages {
            get {
                return ResourceManager.GetString("IDS_Field_ReceivedMessages", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ReCharge {
            get {
                return ResourceManager.GetString("IDS_Field_ReCharge", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Regions {
            get {
                return ResourceManager.GetString("IDS_Field_Regions", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Report {
            get {
                return ResourceManager.GetString("IDS_Field_Report", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Report01 {
            get {
                return ResourceManager.GetString("IDS_Field_Report01", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Report02 {
            get {
                return ResourceManager.GetString("IDS_Field_Report02", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Report03 {
            get {
                return ResourceManager.GetString("IDS_Field_Report03", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Roles {
            get {
                return ResourceManager.GetString("IDS_Field_Roles", resourceCulture);
            }
        }
        
        internal static string IDS_Field_SaleList {
            get {
                return ResourceManager.GetString("IDS_Field_SaleList", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Sales {
            get {
                return ResourceManager.GetString("IDS_Field_Sales", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Sales01 {
            get {
                return ResourceManager.GetString("IDS_Field_Sales01", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Sales02 {
            get {
                return ResourceManager.GetString("IDS_Field_Sales02", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Sales03 {
            get {
                return ResourceManager.GetString("IDS_Field_Sales03", resourceCulture);
            }
        }
        
        internal static string IDS_Field_SalesSettings {
            get {
                return ResourceManager.GetString("IDS_Field_SalesSettings", resourceCulture);
            }
        }
        
        internal static string IDS_Field_SaleTargetAnalyse {
            get {
                return ResourceManager.GetString("IDS_Field_SaleTargetAnalyse", resourceCulture);
            }
        }
        
        internal static string IDS_Field_SaleTotalStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_SaleTotalStatistics", resourceCulture);
            }
        }
        
        internal static string IDS_Field_SelectAll {
            get {
                return ResourceManager.GetString("IDS_Field_SelectAll", resourceCulture);
            }
        }
        
        internal static string IDS_Field_SendedMessages {
            get {
                return ResourceManager.GetString("IDS_Field_SendedMessages", resourceCulture);
            }
        }
        
        internal static string IDS_Field_SendMessage {
            get {
                return ResourceManager.GetString("IDS_Field_SendMessage", resourceCulture);
            }
        }
        
        internal static string IDS_Field_SetCategoriesThemes {
            get {
                return ResourceManager.GetString("IDS_Field_SetCategoriesThemes", resourceCulture);
            }
        }
        
        internal static string IDS_Field_ShippingModes {
            get {
                return ResourceManager.GetString("IDS_Field_ShippingModes", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Shop {
            get {
                return ResourceManager.GetString("IDS_Field_Shop", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Shop01 {
            get {
                return ResourceManager.GetString("IDS_Field_Shop01", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Shop02 {
            get {
                return ResourceManager.GetString("IDS_Field_Shop02", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Shop03 {
            get {
                return ResourceManager.GetString("IDS_Field_Shop03", resourceCulture);
            }
        }
        
        internal static string IDS_Field_SiteContent {
            get {
                return ResourceManager.GetString("IDS_Field_SiteContent", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Summary {
            get {
                return ResourceManager.GetString("IDS_Field_Summary", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Suppliers {
            get {
                return ResourceManager.GetString("IDS_Field_Suppliers", resourceCulture);
            }
        }
        
        internal static string IDS_Field_TQOnlineServerSet {
            get {
                return ResourceManager.GetString("IDS_Field_TQOnlineServerSet", resourceCulture);
            }
        }
        
        internal static string IDS_Field_UserOrderStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_UserOrderStatistics", resourceCulture);
            }
        }
        
        internal static string IDS_Field_UserStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_UserStatistics", resourceCulture);
            }
        }
        
        internal static string IDS_Field_Votes {
            get {
                return ResourceManager.GetString("IDS_Field_Votes", resourceCulture);
            }
        }
        
        internal static string IDS_Field_WebTool {
            get {
                return ResourceManager.GetString("IDS_Field_WebTool", resourceCulture);
            }
        }
        
        internal static string IDS_Field_WebTool01 {
            get {
                return ResourceManager.GetString("IDS_Field_WebTool01", resourceCulture);
            }
        }
        
        internal static string IDS_Field_WebTool02 {
            get {
                return ResourceManager.GetString("IDS_Field_WebTool02", resourceCulture);
            }
        }
        
        internal static string IDS_Label_CurrentRole {
            get {
                return ResourceManager.GetString("IDS_Label_CurrentRole", resourceCulture);
            }
        }
        
        internal static string IDS_Message_SetSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_SetSuccess", resourceCulture);
            }
        }
        
        internal static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        
        internal static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}
