namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class GiftView {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GiftView() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.GiftView", typeof(GiftView).Assembly);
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
        
        public static string IDS_ErrorMessage_UploadImage {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UploadImage", resourceCulture);
            }
        }
        
        public static string IDS_FormField_chkEnabled {
            get {
                return ResourceManager.GetString("IDS_FormField_chkEnabled", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Desc {
            get {
                return ResourceManager.GetString("IDS_FormField_Desc", resourceCulture);
            }
        }
        
        public static string IDS_FormField_GiftImage {
            get {
                return ResourceManager.GetString("IDS_FormField_GiftImage", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Info {
            get {
                return ResourceManager.GetString("IDS_FormField_Info", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblCostPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_lblCostPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblCostPriceHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_lblCostPriceHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblDanwei {
            get {
                return ResourceManager.GetString("IDS_FormField_lblDanwei", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblDescription {
            get {
                return ResourceManager.GetString("IDS_FormField_lblDescription", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblEnable_Help {
            get {
                return ResourceManager.GetString("IDS_FormField_lblEnable_Help", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblExchangePoints {
            get {
                return ResourceManager.GetString("IDS_FormField_lblExchangePoints", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblFaceValue {
            get {
                return ResourceManager.GetString("IDS_FormField_lblFaceValue", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblGiftInfo {
            get {
                return ResourceManager.GetString("IDS_FormField_lblGiftInfo", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblGiftName {
            get {
                return ResourceManager.GetString("IDS_FormField_lblGiftName", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblGiftPhoto {
            get {
                return ResourceManager.GetString("IDS_FormField_lblGiftPhoto", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblGiftPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_lblGiftPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblGiftSetting {
            get {
                return ResourceManager.GetString("IDS_FormField_lblGiftSetting", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblGiftTitleHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_lblGiftTitleHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblInFocusImageUrl {
            get {
                return ResourceManager.GetString("IDS_FormField_lblInFocusImageUrl", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblKeywords {
            get {
                return ResourceManager.GetString("IDS_FormField_lblKeywords", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblLongDescription {
            get {
                return ResourceManager.GetString("IDS_FormField_lblLongDescription", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblMarketPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_lblMarketPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblSalePrice {
            get {
                return ResourceManager.GetString("IDS_FormField_lblSalePrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblSales_Help {
            get {
                return ResourceManager.GetString("IDS_FormField_lblSales_Help", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblSetting {
            get {
                return ResourceManager.GetString("IDS_FormField_lblSetting", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblShortDesc {
            get {
                return ResourceManager.GetString("IDS_FormField_lblShortDesc", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblShortDescription {
            get {
                return ResourceManager.GetString("IDS_FormField_lblShortDescription", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblSkKU {
            get {
                return ResourceManager.GetString("IDS_FormField_lblSkKU", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblStockHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_lblStockHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblStockNum {
            get {
                return ResourceManager.GetString("IDS_FormField_lblStockNum", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblThumbnailsUrl {
            get {
                return ResourceManager.GetString("IDS_FormField_lblThumbnailsUrl", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblTitle {
            get {
                return ResourceManager.GetString("IDS_FormField_lblTitle", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblTitleDescription {
            get {
                return ResourceManager.GetString("IDS_FormField_lblTitleDescription", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblUnit {
            get {
                return ResourceManager.GetString("IDS_FormField_lblUnit", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblUnitHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_lblUnitHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblWeight {
            get {
                return ResourceManager.GetString("IDS_FormField_lblWeight", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Other {
            get {
                return ResourceManager.GetString("IDS_FormField_Other", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Price {
            get {
                return ResourceManager.GetString("IDS_FormField_Price", resourceCulture);
            }
        }
        
        public static string IDS_FormField_PriceRange {
            get {
                return ResourceManager.GetString("IDS_FormField_PriceRange", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SelectPhoto {
            get {
                return ResourceManager.GetString("IDS_FormField_SelectPhoto", resourceCulture);
            }
        }
        
        public static string IDS_FormField_TitleDescription {
            get {
                return ResourceManager.GetString("IDS_FormField_TitleDescription", resourceCulture);
            }
        }
        
        public static string IDS_FormField_TitleKeywords {
            get {
                return ResourceManager.GetString("IDS_FormField_TitleKeywords", resourceCulture);
            }
        }
        
        public static string IDS_Message_Gift_CostPrice {
            get {
                return ResourceManager.GetString("IDS_Message_Gift_CostPrice", resourceCulture);
            }
        }
        
        public static string IDS_Message_Gift_ExchangePoints {
            get {
                return ResourceManager.GetString("IDS_Message_Gift_ExchangePoints", resourceCulture);
            }
        }
        
        public static string IDS_Message_Gift_ExchangePoints_ErrorMessage {
            get {
                return ResourceManager.GetString("IDS_Message_Gift_ExchangePoints_ErrorMessage", resourceCulture);
            }
        }
        
        public static string IDS_Message_Gift_MarketPrice {
            get {
                return ResourceManager.GetString("IDS_Message_Gift_MarketPrice", resourceCulture);
            }
        }
        
        public static string IDS_Message_Gift_Name {
            get {
                return ResourceManager.GetString("IDS_Message_Gift_Name", resourceCulture);
            }
        }
        
        public static string IDS_Message_Gift_SalePrice {
            get {
                return ResourceManager.GetString("IDS_Message_Gift_SalePrice", resourceCulture);
            }
        }
        
        public static string IDS_Message_Gift_Sku {
            get {
                return ResourceManager.GetString("IDS_Message_Gift_Sku", resourceCulture);
            }
        }
        
        public static string IDS_Message_Gift_Stock {
            get {
                return ResourceManager.GetString("IDS_Message_Gift_Stock", resourceCulture);
            }
        }
        
        public static string IDS_Message_Gift_Weight {
            get {
                return ResourceManager.GetString("IDS_Message_Gift_Weight", resourceCulture);
            }
        }
    }
}
