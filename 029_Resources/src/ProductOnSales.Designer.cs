namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ProductOnSales {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ProductOnSales() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ProductOnSales", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        
        internal static string IDS_Btn_DeleteSearch {
            get {
                return ResourceManager.GetString("IDS_Btn_DeleteSearch", resourceCulture);
            }
        }
        
        internal static string IDS_Button_btnDelete {
            get {
                return ResourceManager.GetString("IDS_Button_btnDelete", resourceCulture);
            }
        }
        
        internal static string IDS_Button_btnOffShelf {
            get {
                return ResourceManager.GetString("IDS_Button_btnOffShelf", resourceCulture);
            }
        }
        
        internal static string IDS_Button_CheckAll {
            get {
                return ResourceManager.GetString("IDS_Button_CheckAll", resourceCulture);
            }
        }
        
        internal static string IDS_Button_CheckReverse {
            get {
                return ResourceManager.GetString("IDS_Button_CheckReverse", resourceCulture);
            }
        }
        
        internal static string IDS_Button_Set {
            get {
                return ResourceManager.GetString("IDS_Button_Set", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_DeleteNoSearch {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DeleteNoSearch", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_DeleteProductSuccess {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DeleteProductSuccess", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_DeleteProductUnknowError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DeleteProductUnknowError", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_DeleteRequiredProduct {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DeleteRequiredProduct", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_OffShelfProductSuccess {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_OffShelfProductSuccess", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_OffShelfProductUnknowError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_OffShelfProductUnknowError", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_OffShelfRequiredProduct {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_OffShelfRequiredProduct", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_AddCard {
            get {
                return ResourceManager.GetString("IDS_FormField_AddCard", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_ManageCard {
            get {
                return ResourceManager.GetString("IDS_FormField_ManageCard", resourceCulture);
            }
        }
        
        internal static string IDS_Header_CostPrice {
            get {
                return ResourceManager.GetString("IDS_Header_CostPrice", resourceCulture);
            }
        }
        
        internal static string IDS_Header_HotSale {
            get {
                return ResourceManager.GetString("IDS_Header_HotSale", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Image {
            get {
                return ResourceManager.GetString("IDS_Header_Image", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Latest {
            get {
                return ResourceManager.GetString("IDS_Header_Latest", resourceCulture);
            }
        }
        
        internal static string IDS_Header_ProductName {
            get {
                return ResourceManager.GetString("IDS_Header_ProductName", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Recommanded {
            get {
                return ResourceManager.GetString("IDS_Header_Recommanded", resourceCulture);
            }
        }
        
        internal static string IDS_Header_SalePrice {
            get {
                return ResourceManager.GetString("IDS_Header_SalePrice", resourceCulture);
            }
        }
        
        internal static string IDS_Header_SKU {
            get {
                return ResourceManager.GetString("IDS_Header_SKU", resourceCulture);
            }
        }
        
        internal static string IDS_Header_SpecialOffer {
            get {
                return ResourceManager.GetString("IDS_Header_SpecialOffer", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Stock {
            get {
                return ResourceManager.GetString("IDS_Header_Stock", resourceCulture);
            }
        }
        
        internal static string IDS_PageDescription {
            get {
                return ResourceManager.GetString("IDS_PageDescription", resourceCulture);
            }
        }
        
        internal static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}
