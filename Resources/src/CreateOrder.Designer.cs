namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CreateOrder {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CreateOrder() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.CreateOrder", typeof(CreateOrder).Assembly);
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
        
        public static string IDS_Button_AddToOrder {
            get {
                return ResourceManager.GetString("IDS_Button_AddToOrder", resourceCulture);
            }
        }
        
        public static string IDS_Button_Confirm {
            get {
                return ResourceManager.GetString("IDS_Button_Confirm", resourceCulture);
            }
        }
        
        public static string IDS_Button_Coupon {
            get {
                return ResourceManager.GetString("IDS_Button_Coupon", resourceCulture);
            }
        }
        
        public static string IDS_Button_GiftSelect {
            get {
                return ResourceManager.GetString("IDS_Button_GiftSelect", resourceCulture);
            }
        }
        
        public static string IDS_Button_Last {
            get {
                return ResourceManager.GetString("IDS_Button_Last", resourceCulture);
            }
        }
        
        public static string IDS_Button_Next {
            get {
                return ResourceManager.GetString("IDS_Button_Next", resourceCulture);
            }
        }
        
        public static string IDS_Button_Search {
            get {
                return ResourceManager.GetString("IDS_Button_Search", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_AddProduct {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_AddProduct", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_CartMoneyToCoupon {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_CartMoneyToCoupon", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Email {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Email", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_MaxDiscountValue {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_MaxDiscountValue", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Message {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Message", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_NUllEmail {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NUllEmail", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_SearchProduct {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_SearchProduct", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_SelectPayMode {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_SelectPayMode", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_SelectShippMode {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_SelectShippMode", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_SelectUser {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_SelectUser", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_ShipTo {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ShipTo", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Address {
            get {
                return ResourceManager.GetString("IDS_FormField_Address", resourceCulture);
            }
        }
        
        public static string IDs_FormField_Coupon {
            get {
                return ResourceManager.GetString("IDs_FormField_Coupon", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Email {
            get {
                return ResourceManager.GetString("IDS_FormField_Email", resourceCulture);
            }
        }
        
        public static string IDS_FormField_MarketPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_MarketPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_MobilePhone {
            get {
                return ResourceManager.GetString("IDS_FormField_MobilePhone", resourceCulture);
            }
        }
        
        public static string IDS_FormField_NullToDisplay {
            get {
                return ResourceManager.GetString("IDS_FormField_NullToDisplay", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Options {
            get {
                return ResourceManager.GetString("IDS_FormField_Options", resourceCulture);
            }
        }
        
        public static string IDS_FormField_OrderOption {
            get {
                return ResourceManager.GetString("IDS_FormField_OrderOption", resourceCulture);
            }
        }
        
        public static string IDS_FormField_OrderTotalPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_OrderTotalPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Payment {
            get {
                return ResourceManager.GetString("IDS_FormField_Payment", resourceCulture);
            }
        }
        
        public static string IDS_FormField_PayMode {
            get {
                return ResourceManager.GetString("IDS_FormField_PayMode", resourceCulture);
            }
        }
        
        public static string IDS_FormField_PayPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_PayPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Phone {
            get {
                return ResourceManager.GetString("IDS_FormField_Phone", resourceCulture);
            }
        }
        
        public static string IDS_FormField_PostCode {
            get {
                return ResourceManager.GetString("IDS_FormField_PostCode", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Price {
            get {
                return ResourceManager.GetString("IDS_FormField_Price", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ProductName {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductName", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ProductTotalPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductTotalPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Quatntiy {
            get {
                return ResourceManager.GetString("IDS_FormField_Quatntiy", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Region {
            get {
                return ResourceManager.GetString("IDS_FormField_Region", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SalePrice {
            get {
                return ResourceManager.GetString("IDS_FormField_SalePrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SelectProduct {
            get {
                return ResourceManager.GetString("IDS_FormField_SelectProduct", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SelectProductTitle {
            get {
                return ResourceManager.GetString("IDS_FormField_SelectProductTitle", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SelectUser {
            get {
                return ResourceManager.GetString("IDS_FormField_SelectUser", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SelfPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_SelfPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ShippingMode {
            get {
                return ResourceManager.GetString("IDS_FormField_ShippingMode", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ShippMode {
            get {
                return ResourceManager.GetString("IDS_FormField_ShippMode", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ShippPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_ShippPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ShipTo {
            get {
                return ResourceManager.GetString("IDS_FormField_ShipTo", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SKU {
            get {
                return ResourceManager.GetString("IDS_FormField_SKU", resourceCulture);
            }
        }
        
        public static string IDS_FormField_TotalPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_TotalPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_User {
            get {
                return ResourceManager.GetString("IDS_FormField_User", resourceCulture);
            }
        }
        
        public static string IDS_FormField_UserName {
            get {
                return ResourceManager.GetString("IDS_FormField_UserName", resourceCulture);
            }
        }
        
        public static string IDS_Header_AdjustedPrice {
            get {
                return ResourceManager.GetString("IDS_Header_AdjustedPrice", resourceCulture);
            }
        }
        
        public static string IDS_Header_Check {
            get {
                return ResourceManager.GetString("IDS_Header_Check", resourceCulture);
            }
        }
        
        public static string IDS_Header_GiftAount {
            get {
                return ResourceManager.GetString("IDS_Header_GiftAount", resourceCulture);
            }
        }
        
        public static string IDS_Header_GiftName {
            get {
                return ResourceManager.GetString("IDS_Header_GiftName", resourceCulture);
            }
        }
        
        public static string IDS_Header_LookupList {
            get {
                return ResourceManager.GetString("IDS_Header_LookupList", resourceCulture);
            }
        }
        
        public static string IDS_Header_Price {
            get {
                return ResourceManager.GetString("IDS_Header_Price", resourceCulture);
            }
        }
        
        public static string IDS_Header_ProductName {
            get {
                return ResourceManager.GetString("IDS_Header_ProductName", resourceCulture);
            }
        }
        
        public static string IDS_Header_Quantity {
            get {
                return ResourceManager.GetString("IDS_Header_Quantity", resourceCulture);
            }
        }
        
        public static string IDS_Header_Remove {
            get {
                return ResourceManager.GetString("IDS_Header_Remove", resourceCulture);
            }
        }
        
        public static string IDS_Header_SKU {
            get {
                return ResourceManager.GetString("IDS_Header_SKU", resourceCulture);
            }
        }
        
        public static string IDS_Header_UserName {
            get {
                return ResourceManager.GetString("IDS_Header_UserName", resourceCulture);
            }
        }
        
        public static string IDS_Literal_GoodPoint {
            get {
                return ResourceManager.GetString("IDS_Literal_GoodPoint", resourceCulture);
            }
        }
        
        public static string IDS_Literal_GoodWeight {
            get {
                return ResourceManager.GetString("IDS_Literal_GoodWeight", resourceCulture);
            }
        }
        
        public static string IDS_Literal_OrderOptionAmont {
            get {
                return ResourceManager.GetString("IDS_Literal_OrderOptionAmont", resourceCulture);
            }
        }
        
        public static string IDS_Literal_OrderType {
            get {
                return ResourceManager.GetString("IDS_Literal_OrderType", resourceCulture);
            }
        }
        
        public static string IDS_Literal_UserName {
            get {
                return ResourceManager.GetString("IDS_Literal_UserName", resourceCulture);
            }
        }
        
        public static string IDS_Literalr_Amont {
            get {
                return ResourceManager.GetString("IDS_Literalr_Amont", resourceCulture);
            }
        }
        
        public static string IDS_Message_Address {
            get {
                return ResourceManager.GetString("IDS_Message_Address", resourceCulture);
            }
        }
        
        public static string IDS_Message_Cellphone {
            get {
                return ResourceManager.GetString("IDS_Message_Cellphone", resourceCulture);
            }
        }
        
        public static string IDS_Message_Email {
            get {
                return ResourceManager.GetString("IDS_Message_Email", resourceCulture);
            }
        }
        
        public static string IDS_Message_PostCode {
            get {
                return ResourceManager.GetString("IDS_Message_PostCode", resourceCulture);
            }
        }
        
        public static string IDS_Message_Product_Max {
            get {
                return ResourceManager.GetString("IDS_Message_Product_Max", resourceCulture);
            }
        }
        
        public static string IDS_Message_Product_Null {
            get {
                return ResourceManager.GetString("IDS_Message_Product_Null", resourceCulture);
            }
        }
        
        public static string IDS_Message_ShipAddress {
            get {
                return ResourceManager.GetString("IDS_Message_ShipAddress", resourceCulture);
            }
        }
        
        public static string IDS_Message_ShipTo {
            get {
                return ResourceManager.GetString("IDS_Message_ShipTo", resourceCulture);
            }
        }
        
        public static string IDS_Message_TelPhone {
            get {
                return ResourceManager.GetString("IDS_Message_TelPhone", resourceCulture);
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
        
        public static string IDS_ShipingMode_Null {
            get {
                return ResourceManager.GetString("IDS_ShipingMode_Null", resourceCulture);
            }
        }
    }
}
