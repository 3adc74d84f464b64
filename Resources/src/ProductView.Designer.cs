namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ProductView {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProductView() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ProductView", typeof(ProductView).Assembly);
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
        
        public static string IDS_Button_SaveProductInfo {
            get {
                return ResourceManager.GetString("IDS_Button_SaveProductInfo", resourceCulture);
            }
        }
        
        public static string IDS_Button_SaveProductOptions {
            get {
                return ResourceManager.GetString("IDS_Button_SaveProductOptions", resourceCulture);
            }
        }
        
        public static string IDS_Button_SubmitAdd {
            get {
                return ResourceManager.GetString("IDS_Button_SubmitAdd", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_ProductNameRequired {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ProductNameRequired", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_SalePriceRequired {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_SalePriceRequired", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Attribute {
            get {
                return ResourceManager.GetString("IDS_FormField_Attribute", resourceCulture);
            }
        }
        
        public static string IDS_FormField_AuctionQuantity {
            get {
                return ResourceManager.GetString("IDS_FormField_AuctionQuantity", resourceCulture);
            }
        }
        
        public static string IDS_FormField_AuctionType {
            get {
                return ResourceManager.GetString("IDS_FormField_AuctionType", resourceCulture);
            }
        }
        
        public static string IDS_FormField_BrandCategory {
            get {
                return ResourceManager.GetString("IDS_FormField_BrandCategory", resourceCulture);
            }
        }
        
        public static string IDS_FormField_BrandCategoryHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_BrandCategoryHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Category {
            get {
                return ResourceManager.GetString("IDS_FormField_Category", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CategoryHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ClosingTime {
            get {
                return ResourceManager.GetString("IDS_FormField_ClosingTime", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CommonPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_CommonPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CommonPriceHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_CommonPriceHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CostPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_CostPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CostPriceHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_CostPriceHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Description {
            get {
                return ResourceManager.GetString("IDS_FormField_Description", resourceCulture);
            }
        }
        
        public static string IDS_FormField_DescriptionHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_DescriptionHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_DiscountHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_DiscountHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_GroupPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_GroupPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Hotsale {
            get {
                return ResourceManager.GetString("IDS_FormField_Hotsale", resourceCulture);
            }
        }
        
        public static string IDS_FormField_KeywordHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_KeywordHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Keywords {
            get {
                return ResourceManager.GetString("IDS_FormField_Keywords", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Latest {
            get {
                return ResourceManager.GetString("IDS_FormField_Latest", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblContent {
            get {
                return ResourceManager.GetString("IDS_FormField_lblContent", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblKe {
            get {
                return ResourceManager.GetString("IDS_FormField_lblKe", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_lblPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblUnitHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_lblUnitHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_LongDescription {
            get {
                return ResourceManager.GetString("IDS_FormField_LongDescription", resourceCulture);
            }
        }
        
        public static string IDS_FormField_MarketPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_MarketPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_MarketPriceHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_MarketPriceHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_MetaDescription {
            get {
                return ResourceManager.GetString("IDS_FormField_MetaDescription", resourceCulture);
            }
        }
        
        public static string IDS_FormField_MetaDescriptionHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_MetaDescriptionHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_MustMember {
            get {
                return ResourceManager.GetString("IDS_FormField_MustMember", resourceCulture);
            }
        }
        
        public static string IDS_FormField_MustMinMax {
            get {
                return ResourceManager.GetString("IDS_FormField_MustMinMax", resourceCulture);
            }
        }
        
        public static string IDS_FormField_OriginalPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_OriginalPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Other {
            get {
                return ResourceManager.GetString("IDS_FormField_Other", resourceCulture);
            }
        }
        
        public static string IDS_FormField_PackagePrice {
            get {
                return ResourceManager.GetString("IDS_FormField_PackagePrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_PanicPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_PanicPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ParticipateInDiscount {
            get {
                return ResourceManager.GetString("IDS_FormField_ParticipateInDiscount", resourceCulture);
            }
        }
        
        public static string IDS_FormField_PointHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_PointHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Points {
            get {
                return ResourceManager.GetString("IDS_FormField_Points", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ProductDec {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductDec", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ProductForSearch {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductForSearch", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ProductImage {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductImage", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ProductName {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductName", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ProductName_Help {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductName_Help", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ProductSKUs {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductSKUs", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ProductType {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductType", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ProductTypeHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductTypeHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_PublishOptions {
            get {
                return ResourceManager.GetString("IDS_FormField_PublishOptions", resourceCulture);
            }
        }
        
        public static string IDS_FormField_PutinStock {
            get {
                return ResourceManager.GetString("IDS_FormField_PutinStock", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Quantity {
            get {
                return ResourceManager.GetString("IDS_FormField_Quantity", resourceCulture);
            }
        }
        
        public static string IDS_FormField_QuantityHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_QuantityHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_QuantityLimit {
            get {
                return ResourceManager.GetString("IDS_FormField_QuantityLimit", resourceCulture);
            }
        }
        
        public static string IDS_FormField_QuantityLimitHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_QuantityLimitHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Recommended {
            get {
                return ResourceManager.GetString("IDS_FormField_Recommended", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Remove {
            get {
                return ResourceManager.GetString("IDS_FormField_Remove", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ReSelectCategory {
            get {
                return ResourceManager.GetString("IDS_FormField_ReSelectCategory", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SaleOptions {
            get {
                return ResourceManager.GetString("IDS_FormField_SaleOptions", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SaleOptionsHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_SaleOptionsHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SalePrice {
            get {
                return ResourceManager.GetString("IDS_FormField_SalePrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Sequence {
            get {
                return ResourceManager.GetString("IDS_FormField_Sequence", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SequenceHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_SequenceHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SKU {
            get {
                return ResourceManager.GetString("IDS_FormField_SKU", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SKUMessage {
            get {
                return ResourceManager.GetString("IDS_FormField_SKUMessage", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SKUs {
            get {
                return ResourceManager.GetString("IDS_FormField_SKUs", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SKUs_Add {
            get {
                return ResourceManager.GetString("IDS_FormField_SKUs_Add", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SKUs_Check {
            get {
                return ResourceManager.GetString("IDS_FormField_SKUs_Check", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SKUs_Message {
            get {
                return ResourceManager.GetString("IDS_FormField_SKUs_Message", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SKUs_Name {
            get {
                return ResourceManager.GetString("IDS_FormField_SKUs_Name", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SKUs_Old {
            get {
                return ResourceManager.GetString("IDS_FormField_SKUs_Old", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SKUs_Value {
            get {
                return ResourceManager.GetString("IDS_FormField_SKUs_Value", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SKUs_Values {
            get {
                return ResourceManager.GetString("IDS_FormField_SKUs_Values", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SpecialOffer {
            get {
                return ResourceManager.GetString("IDS_FormField_SpecialOffer", resourceCulture);
            }
        }
        
        public static string IDS_FormField_StartTime {
            get {
                return ResourceManager.GetString("IDS_FormField_StartTime", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Stock {
            get {
                return ResourceManager.GetString("IDS_FormField_Stock", resourceCulture);
            }
        }
        
        public static string IDS_FormField_StockHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_StockHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_StockWarn {
            get {
                return ResourceManager.GetString("IDS_FormField_StockWarn", resourceCulture);
            }
        }
        
        public static string IDS_FormField_StringLenth10 {
            get {
                return ResourceManager.GetString("IDS_FormField_StringLenth10", resourceCulture);
            }
        }
        
        public static string IDS_FormField_StringLenth100 {
            get {
                return ResourceManager.GetString("IDS_FormField_StringLenth100", resourceCulture);
            }
        }
        
        public static string IDS_FormField_StringLenth20 {
            get {
                return ResourceManager.GetString("IDS_FormField_StringLenth20", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Supplier {
            get {
                return ResourceManager.GetString("IDS_FormField_Supplier", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SupplierHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_SupplierHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Title {
            get {
                return ResourceManager.GetString("IDS_FormField_Title", resourceCulture);
            }
        }
        
        public static string IDS_FormField_TitleHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_TitleHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Unit {
            get {
                return ResourceManager.GetString("IDS_FormField_Unit", resourceCulture);
            }
        }
        
        public static string IDS_FormField_UnitHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_UnitHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Upselling {
            get {
                return ResourceManager.GetString("IDS_FormField_Upselling", resourceCulture);
            }
        }
        
        public static string IDS_FormField_UpsellingHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_UpsellingHelp", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Weight {
            get {
                return ResourceManager.GetString("IDS_FormField_Weight", resourceCulture);
            }
        }
        
        public static string IDS_FormField_WeightHelp {
            get {
                return ResourceManager.GetString("IDS_FormField_WeightHelp", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblImageHelp {
            get {
                return ResourceManager.GetString("IDS_FromField_lblImageHelp", resourceCulture);
            }
        }
        
        public static string IDS_LinkText_ExtendCategory {
            get {
                return ResourceManager.GetString("IDS_LinkText_ExtendCategory", resourceCulture);
            }
        }
        
        public static string IDS_LinkText_PackageItems {
            get {
                return ResourceManager.GetString("IDS_LinkText_PackageItems", resourceCulture);
            }
        }
        
        public static string IDS_LinkText_ProductImages {
            get {
                return ResourceManager.GetString("IDS_LinkText_ProductImages", resourceCulture);
            }
        }
        
        public static string IDS_LinkText_ProductInfo {
            get {
                return ResourceManager.GetString("IDS_LinkText_ProductInfo", resourceCulture);
            }
        }
        
        public static string IDS_LinkText_ProductOptions {
            get {
                return ResourceManager.GetString("IDS_LinkText_ProductOptions", resourceCulture);
            }
        }
        
        public static string IDS_LinkText_ProductOptions_Add {
            get {
                return ResourceManager.GetString("IDS_LinkText_ProductOptions_Add", resourceCulture);
            }
        }
        
        public static string IDS_LinkText_ProductOptions_All {
            get {
                return ResourceManager.GetString("IDS_LinkText_ProductOptions_All", resourceCulture);
            }
        }
        
        public static string IDS_LinkText_RelatedProducts {
            get {
                return ResourceManager.GetString("IDS_LinkText_RelatedProducts", resourceCulture);
            }
        }
        
        public static string IDS_LinkText_RelatedProducts_Add {
            get {
                return ResourceManager.GetString("IDS_LinkText_RelatedProducts_Add", resourceCulture);
            }
        }
        
        public static string IDS_LinkText_RelatedProducts_All {
            get {
                return ResourceManager.GetString("IDS_LinkText_RelatedProducts_All", resourceCulture);
            }
        }
        
        public static string IDS_Message_ProductName_Descrption {
            get {
                return ResourceManager.GetString("IDS_Message_ProductName_Descrption", resourceCulture);
            }
        }
        
        public static string IDS_Message_SalePrice_Message {
            get {
                return ResourceManager.GetString("IDS_Message_SalePrice_Message", resourceCulture);
            }
        }
        
        public static string IDS_SKU_Same {
            get {
                return ResourceManager.GetString("IDS_SKU_Same", resourceCulture);
            }
        }
    }
}
