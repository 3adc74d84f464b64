namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class ProductInStock {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ProductInStock() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ProductInStock", typeof(ProductInStock).Assembly);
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
        
        public static string IDS_Button_btnDelete {
            get {
                return ResourceManager.GetString("IDS_Button_btnDelete", resourceCulture);
            }
        }
        
        public static string IDS_Button_btnUpShelf {
            get {
                return ResourceManager.GetString("IDS_Button_btnUpShelf", resourceCulture);
            }
        }
        
        public static string IDS_Button_CheckAll {
            get {
                return ResourceManager.GetString("IDS_Button_CheckAll", resourceCulture);
            }
        }
        
        public static string IDS_Button_CheckReverse {
            get {
                return ResourceManager.GetString("IDS_Button_CheckReverse", resourceCulture);
            }
        }
        
        public static string IDS_Button_Set {
            get {
                return ResourceManager.GetString("IDS_Button_Set", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DeleteNoSearch {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DeleteNoSearch", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DeleteProductSuccess {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DeleteProductSuccess", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DeleteProductUnknowError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DeleteProductUnknowError", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DeleteRequiredProduct {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DeleteRequiredProduct", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_UpShelfProductSuccess {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UpShelfProductSuccess", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_UpShelfProductUnknowError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UpShelfProductUnknowError", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_UpShelfRequiredProduct {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UpShelfRequiredProduct", resourceCulture);
            }
        }
        
        public static string IDS_FormField_AddCard {
            get {
                return ResourceManager.GetString("IDS_FormField_AddCard", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ManageCard {
            get {
                return ResourceManager.GetString("IDS_FormField_ManageCard", resourceCulture);
            }
        }
        
        public static string IDS_Header_HotSale {
            get {
                return ResourceManager.GetString("IDS_Header_HotSale", resourceCulture);
            }
        }
        
        public static string IDS_Header_Image {
            get {
                return ResourceManager.GetString("IDS_Header_Image", resourceCulture);
            }
        }
        
        public static string IDS_Header_Latest {
            get {
                return ResourceManager.GetString("IDS_Header_Latest", resourceCulture);
            }
        }
        
        public static string IDS_Header_ProductName {
            get {
                return ResourceManager.GetString("IDS_Header_ProductName", resourceCulture);
            }
        }
        
        public static string IDS_Header_Recommanded {
            get {
                return ResourceManager.GetString("IDS_Header_Recommanded", resourceCulture);
            }
        }
        
        public static string IDS_Header_SalePrice {
            get {
                return ResourceManager.GetString("IDS_Header_SalePrice", resourceCulture);
            }
        }
        
        public static string IDS_Header_SKU {
            get {
                return ResourceManager.GetString("IDS_Header_SKU", resourceCulture);
            }
        }
        
        public static string IDS_Header_SpecialOffer {
            get {
                return ResourceManager.GetString("IDS_Header_SpecialOffer", resourceCulture);
            }
        }
        
        public static string IDS_Header_Stock {
            get {
                return ResourceManager.GetString("IDS_Header_Stock", resourceCulture);
            }
        }
        
        public static string IDS_PageDescription {
            get {
                return ResourceManager.GetString("IDS_PageDescription", resourceCulture);
            }
        }
        
        public static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}
