namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class RolePermissions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal RolePermissions() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.RolePermissions", typeof(RolePermissions).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string IDS_ErrorMessage_NoGroup {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NoGroup", resourceCulture);
            }
        }
        
        public static string IDS_Field_AccountSummary {
            get {
                return ResourceManager.GetString("IDS_Field_AccountSummary", resourceCulture);
            }
        }
        
        public static string IDS_Field_AddAffiche {
            get {
                return ResourceManager.GetString("IDS_Field_AddAffiche", resourceCulture);
            }
        }
        
        public static string IDS_Field_AddArticle {
            get {
                return ResourceManager.GetString("IDS_Field_AddArticle", resourceCulture);
            }
        }
        
        public static string IDS_Field_AddCoupon {
            get {
                return ResourceManager.GetString("IDS_Field_AddCoupon", resourceCulture);
            }
        }
        
        public static string IDS_Field_AddGift {
            get {
                return ResourceManager.GetString("IDS_Field_AddGift", resourceCulture);
            }
        }
        
        public static string IDS_Field_AddHelp {
            get {
                return ResourceManager.GetString("IDS_Field_AddHelp", resourceCulture);
            }
        }
        
        public static string IDS_Field_AddPaymentMode {
            get {
                return ResourceManager.GetString("IDS_Field_AddPaymentMode", resourceCulture);
            }
        }
        
        public static string IDS_Field_AdvPositions {
            get {
                return ResourceManager.GetString("IDS_Field_AdvPositions", resourceCulture);
            }
        }
        
        public static string IDS_Field_AfficheList {
            get {
                return ResourceManager.GetString("IDS_Field_AfficheList", resourceCulture);
            }
        }
        
        public static string IDS_Field_AgentialRanks {
            get {
                return ResourceManager.GetString("IDS_Field_AgentialRanks", resourceCulture);
            }
        }
        
        public static string IDS_Field_Areas {
            get {
                return ResourceManager.GetString("IDS_Field_Areas", resourceCulture);
            }
        }
        
        public static string IDS_Field_ArticleCategories {
            get {
                return ResourceManager.GetString("IDS_Field_ArticleCategories", resourceCulture);
            }
        }
        
        public static string IDS_Field_ArticleList {
            get {
                return ResourceManager.GetString("IDS_Field_ArticleList", resourceCulture);
            }
        }
        
        public static string IDS_Field_BalanceDetails {
            get {
                return ResourceManager.GetString("IDS_Field_BalanceDetails", resourceCulture);
            }
        }
        
        public static string IDS_Field_BalanceDetailsStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_BalanceDetailsStatistics", resourceCulture);
            }
        }
        
        public static string IDS_Field_BalanceDrawRequest {
            get {
                return ResourceManager.GetString("IDS_Field_BalanceDrawRequest", resourceCulture);
            }
        }
        
        public static string IDS_Field_BalanceDrawRequestStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_BalanceDrawRequestStatistics", resourceCulture);
            }
        }
        
        public static string IDS_Field_BalanceFreezeDetails {
            get {
                return ResourceManager.GetString("IDS_Field_BalanceFreezeDetails", resourceCulture);
            }
        }
        
        public static string IDS_Field_BrandCategories {
            get {
                return ResourceManager.GetString("IDS_Field_BrandCategories", resourceCulture);
            }
        }
        
        public static string IDS_Field_CnzzStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_CnzzStatistics", resourceCulture);
            }
        }
        
        public static string IDS_Field_CnzzStatisticsSet {
            get {
                return ResourceManager.GetString("IDS_Field_CnzzStatisticsSet", resourceCulture);
            }
        }
        
        public static string IDS_Field_Content {
            get {
                return ResourceManager.GetString("IDS_Field_Content", resourceCulture);
            }
        }
        
        public static string IDS_Field_Content01 {
            get {
                return ResourceManager.GetString("IDS_Field_Content01", resourceCulture);
            }
        }
        
        public static string IDS_Field_Content02 {
            get {
                return ResourceManager.GetString("IDS_Field_Content02", resourceCulture);
            }
        }
        
        public static string IDS_Field_Content03 {
            get {
                return ResourceManager.GetString("IDS_Field_Content03", resourceCulture);
            }
        }
        
        public static string IDS_Field_Coupons {
            get {
                return ResourceManager.GetString("IDS_Field_Coupons", resourceCulture);
            }
        }
        
        public static string IDS_Field_CreateShippingMode {
            get {
                return ResourceManager.GetString("IDS_Field_CreateShippingMode", resourceCulture);
            }
        }
        
        public static string IDS_Field_Currencys {
            get {
                return ResourceManager.GetString("IDS_Field_Currencys", resourceCulture);
            }
        }
        
        public static string IDS_Field_DateTimeSettings {
            get {
                return ResourceManager.GetString("IDS_Field_DateTimeSettings", resourceCulture);
            }
        }
        
        public static string IDS_Field_DeductRequestDetails {
            get {
                return ResourceManager.GetString("IDS_Field_DeductRequestDetails", resourceCulture);
            }
        }
        
        public static string IDS_Field_EmailSettings {
            get {
                return ResourceManager.GetString("IDS_Field_EmailSettings", resourceCulture);
            }
        }
        
        public static string IDS_Field_EmailTemplets {
            get {
                return ResourceManager.GetString("IDS_Field_EmailTemplets", resourceCulture);
            }
        }
        
        public static string IDS_Field_EmailToUser {
            get {
                return ResourceManager.GetString("IDS_Field_EmailToUser", resourceCulture);
            }
        }
        
        public static string IDS_Field_FeedBack {
            get {
                return ResourceManager.GetString("IDS_Field_FeedBack", resourceCulture);
            }
        }
        
        public static string IDS_Field_FeedBack01 {
            get {
                return ResourceManager.GetString("IDS_Field_FeedBack01", resourceCulture);
            }
        }
        
        public static string IDS_Field_FeedBack02 {
            get {
                return ResourceManager.GetString("IDS_Field_FeedBack02", resourceCulture);
            }
        }
        
        public static string IDS_Field_FeedBack03 {
            get {
                return ResourceManager.GetString("IDS_Field_FeedBack03", resourceCulture);
            }
        }
        
        public static string IDS_Field_FriendlyLinks {
            get {
                return ResourceManager.GetString("IDS_Field_FriendlyLinks", resourceCulture);
            }
        }
        
        public static string IDS_Field_Gifts {
            get {
                return ResourceManager.GetString("IDS_Field_Gifts", resourceCulture);
            }
        }
        
        public static string IDS_Field_HelpCategories {
            get {
                return ResourceManager.GetString("IDS_Field_HelpCategories", resourceCulture);
            }
        }
        
        public static string IDS_Field_HelpList {
            get {
                return ResourceManager.GetString("IDS_Field_HelpList", resourceCulture);
            }
        }
        
        public static string IDS_Field_IntegrationForum {
            get {
                return ResourceManager.GetString("IDS_Field_IntegrationForum", resourceCulture);
            }
        }
        
        public static string IDS_Field_IPBannings {
            get {
                return ResourceManager.GetString("IDS_Field_IPBannings", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageAgents {
            get {
                return ResourceManager.GetString("IDS_Field_ManageAgents", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageCategories {
            get {
                return ResourceManager.GetString("IDS_Field_ManageCategories", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageHotKeywords {
            get {
                return ResourceManager.GetString("IDS_Field_ManageHotKeywords", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageLeaveComments {
            get {
                return ResourceManager.GetString("IDS_Field_ManageLeaveComments", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageLogs {
            get {
                return ResourceManager.GetString("IDS_Field_ManageLogs", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageMembers {
            get {
                return ResourceManager.GetString("IDS_Field_ManageMembers", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageMembersUp {
            get {
                return ResourceManager.GetString("IDS_Field_ManageMembersUp", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageOrder {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrder", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageOrderConfirm {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderConfirm", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageOrderFinished {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderFinished", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageOrderRefund {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderRefund", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageOrderRemark {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderRemark", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageOrderSendedGoods {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderSendedGoods", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageOrderSendingGoods {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderSendingGoods", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageOrderWords {
            get {
                return ResourceManager.GetString("IDS_Field_ManageOrderWords", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageProducts {
            get {
                return ResourceManager.GetString("IDS_Field_ManageProducts", resourceCulture);
            }
        }
        
        public static string IDS_Field_Managers {
            get {
                return ResourceManager.GetString("IDS_Field_Managers", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageThemes {
            get {
                return ResourceManager.GetString("IDS_Field_ManageThemes", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageUsers {
            get {
                return ResourceManager.GetString("IDS_Field_ManageUsers", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageUsers01 {
            get {
                return ResourceManager.GetString("IDS_Field_ManageUsers01", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageUsers011 {
            get {
                return ResourceManager.GetString("IDS_Field_ManageUsers011", resourceCulture);
            }
        }
        
        public static string IDS_Field_ManageUsers02 {
            get {
                return ResourceManager.GetString("IDS_Field_ManageUsers02", resourceCulture);
            }
        }
        
        public static string IDS_Field_MemberRanking {
            get {
                return ResourceManager.GetString("IDS_Field_MemberRanking", resourceCulture);
            }
        }
        
        public static string IDS_Field_MemberRanks {
            get {
                return ResourceManager.GetString("IDS_Field_MemberRanks", resourceCulture);
            }
        }
        
        public static string IDS_Field_OnlineService {
            get {
                return ResourceManager.GetString("IDS_Field_OnlineService", resourceCulture);
            }
        }
        
        public static string IDS_Field_OrderLookupLists {
            get {
                return ResourceManager.GetString("IDS_Field_OrderLookupLists", resourceCulture);
            }
        }
        
        public static string IDS_Field_PaymentModes {
            get {
                return ResourceManager.GetString("IDS_Field_PaymentModes", resourceCulture);
            }
        }
        
        public static string IDS_Field_PriceChange {
            get {
                return ResourceManager.GetString("IDS_Field_PriceChange", resourceCulture);
            }
        }
        
        public static string IDS_Field_ProductBatchUpload {
            get {
                return ResourceManager.GetString("IDS_Field_ProductBatchUpload", resourceCulture);
            }
        }
        
        public static string IDS_Field_ProductCatalog {
            get {
                return ResourceManager.GetString("IDS_Field_ProductCatalog", resourceCulture);
            }
        }
        
        public static string IDS_Field_ProductCatalog01 {
            get {
                return ResourceManager.GetString("IDS_Field_ProductCatalog01", resourceCulture);
            }
        }
        
        
        public static string IDS_Field_ProductCatalog02 {
            get {
                return ResourceManager.GetString("IDS_Field_ProductCatalog02", resourceCulture);
            }
        }
        
        public static string IDS_Field_ProductConsultationsManage {
            get {
                return ResourceManager.GetString("IDS_Field_ProductConsultationsManage", resourceCulture);
            }
        }
        
        public static string IDS_Field_ProductDown {
            get {
                return ResourceManager.GetString("IDS_Field_ProductDown", resourceCulture);
            }
        }
        
        public static string IDS_Field_ProductReviewsManage {
            get {
                return ResourceManager.GetString("IDS_Field_ProductReviewsManage", resourceCulture);
            }
        }
        
        public static string IDS_Field_ProductSaleRanking {
            get {
                return ResourceManager.GetString("IDS_Field_ProductSaleRanking", resourceCulture);
            }
        }
        
        public static string IDS_Field_ProductSaleStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_ProductSaleStatistics", resourceCulture);
            }
        }
        
        public static string IDS_Field_ProductTypes {
            get {
                return ResourceManager.GetString("IDS_Field_ProductTypes", resourceCulture);
            }
        }
        
        public static string IDS_Field_ProductUnclassified {
            get {
                return ResourceManager.GetString("IDS_Field_ProductUnclassified", resourceCulture);
            }
        }
        
        public static string IDS_Field_ProductUp {
            get {
                return ResourceManager.GetString("IDS_Field_ProductUp", resourceCulture);
            }
        }
        
        public static string IDS_Field_Promote {
            get {
                return ResourceManager.GetString("IDS_Field_Promote", resourceCulture);
            }
        }
        
        public static string IDS_Field_Promote01 {
            get {
                return ResourceManager.GetString("IDS_Field_Promote01", resourceCulture);
            }
        }
        
        public static string IDS_Field_Promote02 {
            get {
                return ResourceManager.GetString("IDS_Field_Promote02", resourceCulture);
            }
        }
        
        public static string IDS_Field_Promote03 {
            get {
                return ResourceManager.GetString("IDS_Field_Promote03", resourceCulture);
            }
        }
        
        public static string IDS_Field_PromoteAdd {
            get {
                return ResourceManager.GetString("IDS_Field_PromoteAdd", resourceCulture);
            }
        }
        
        public static string IDS_Field_PromoteSales {
            get {
                return ResourceManager.GetString("IDS_Field_PromoteSales", resourceCulture);
            }
        }
        
        public static string IDS_Field_ReceivedMessages {
            get {
                return ResourceManager.GetString("IDS_Field_ReceivedMessages", resourceCulture);
            }
        }
        
        public static string IDS_Field_ReCharge {
            get {
                return ResourceManager.GetString("IDS_Field_ReCharge", resourceCulture);
            }
        }
        
        public static string IDS_Field_Regions {
            get {
                return ResourceManager.GetString("IDS_Field_Regions", resourceCulture);
            }
        }
        
        public static string IDS_Field_Report {
            get {
                return ResourceManager.GetString("IDS_Field_Report", resourceCulture);
            }
        }
        
        public static string IDS_Field_Report01 {
            get {
                return ResourceManager.GetString("IDS_Field_Report01", resourceCulture);
            }
        }
        
        public static string IDS_Field_Report02 {
            get {
                return ResourceManager.GetString("IDS_Field_Report02", resourceCulture);
            }
        }
        
        public static string IDS_Field_Report03 {
            get {
                return ResourceManager.GetString("IDS_Field_Report03", resourceCulture);
            }
        }
        
        public static string IDS_Field_Roles {
            get {
                return ResourceManager.GetString("IDS_Field_Roles", resourceCulture);
            }
        }
        
        public static string IDS_Field_SaleList {
            get {
                return ResourceManager.GetString("IDS_Field_SaleList", resourceCulture);
            }
        }
        
        public static string IDS_Field_Sales {
            get {
                return ResourceManager.GetString("IDS_Field_Sales", resourceCulture);
            }
        }
        
        public static string IDS_Field_Sales01 {
            get {
                return ResourceManager.GetString("IDS_Field_Sales01", resourceCulture);
            }
        }
        
        public static string IDS_Field_Sales02 {
            get {
                return ResourceManager.GetString("IDS_Field_Sales02", resourceCulture);
            }
        }
        
        public static string IDS_Field_Sales03 {
            get {
                return ResourceManager.GetString("IDS_Field_Sales03", resourceCulture);
            }
        }
        
        public static string IDS_Field_SalesSettings {
            get {
                return ResourceManager.GetString("IDS_Field_SalesSettings", resourceCulture);
            }
        }
        
        public static string IDS_Field_SaleTargetAnalyse {
            get {
                return ResourceManager.GetString("IDS_Field_SaleTargetAnalyse", resourceCulture);
            }
        }
        
        public static string IDS_Field_SaleTotalStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_SaleTotalStatistics", resourceCulture);
            }
        }
        
        public static string IDS_Field_SelectAll {
            get {
                return ResourceManager.GetString("IDS_Field_SelectAll", resourceCulture);
            }
        }
        
        public static string IDS_Field_SendedMessages {
            get {
                return ResourceManager.GetString("IDS_Field_SendedMessages", resourceCulture);
            }
        }
        
        public static string IDS_Field_SendMessage {
            get {
                return ResourceManager.GetString("IDS_Field_SendMessage", resourceCulture);
            }
        }
        
        public static string IDS_Field_SetCategoriesThemes {
            get {
                return ResourceManager.GetString("IDS_Field_SetCategoriesThemes", resourceCulture);
            }
        }
        
        public static string IDS_Field_ShippingModes {
            get {
                return ResourceManager.GetString("IDS_Field_ShippingModes", resourceCulture);
            }
        }
        
        public static string IDS_Field_Shop {
            get {
                return ResourceManager.GetString("IDS_Field_Shop", resourceCulture);
            }
        }
        
        public static string IDS_Field_Shop01 {
            get {
                return ResourceManager.GetString("IDS_Field_Shop01", resourceCulture);
            }
        }
        
        public static string IDS_Field_Shop02 {
            get {
                return ResourceManager.GetString("IDS_Field_Shop02", resourceCulture);
            }
        }
        
        public static string IDS_Field_Shop03 {
            get {
                return ResourceManager.GetString("IDS_Field_Shop03", resourceCulture);
            }
        }
        
        public static string IDS_Field_SiteContent {
            get {
                return ResourceManager.GetString("IDS_Field_SiteContent", resourceCulture);
            }
        }
        
        public static string IDS_Field_Summary {
            get {
                return ResourceManager.GetString("IDS_Field_Summary", resourceCulture);
            }
        }
        
        public static string IDS_Field_Suppliers {
            get {
                return ResourceManager.GetString("IDS_Field_Suppliers", resourceCulture);
            }
        }
        
        public static string IDS_Field_TQOnlineServerSet {
            get {
                return ResourceManager.GetString("IDS_Field_TQOnlineServerSet", resourceCulture);
            }
        }
        
        public static string IDS_Field_UserOrderStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_UserOrderStatistics", resourceCulture);
            }
        }
        
        public static string IDS_Field_UserStatistics {
            get {
                return ResourceManager.GetString("IDS_Field_UserStatistics", resourceCulture);
            }
        }
        
        public static string IDS_Field_Votes {
            get {
                return ResourceManager.GetString("IDS_Field_Votes", resourceCulture);
            }
        }
        
        public static string IDS_Field_WebTool {
            get {
                return ResourceManager.GetString("IDS_Field_WebTool", resourceCulture);
            }
        }
        
        public static string IDS_Field_WebTool01 {
            get {
                return ResourceManager.GetString("IDS_Field_WebTool01", resourceCulture);
            }
        }
        
        public static string IDS_Field_WebTool02 {
            get {
                return ResourceManager.GetString("IDS_Field_WebTool02", resourceCulture);
            }
        }
        
        public static string IDS_Label_CurrentRole {
            get {
                return ResourceManager.GetString("IDS_Label_CurrentRole", resourceCulture);
            }
        }
        
        public static string IDS_Message_SetSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_SetSuccess", resourceCulture);
            }
        }
        
        public static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        
        public static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}
