namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class QuantityDiscountView {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal QuantityDiscountView() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.QuantityDiscountView", typeof(QuantityDiscountView).Assembly);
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
        
        public static string IDM_help01 {
            get {
                return ResourceManager.GetString("IDM_help01", resourceCulture);
            }
        }
        
        public static string IDM_help02 {
            get {
                return ResourceManager.GetString("IDM_help02", resourceCulture);
            }
        }
        
        public static string IDM_help03 {
            get {
                return ResourceManager.GetString("IDM_help03", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_BuyQuantity_Length {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_BuyQuantity_Length", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_BuyQuantity_NotNumber {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_BuyQuantity_NotNumber", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Discount_Length {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Discount_Length", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Discount_NotNumber {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Discount_NotNumber", resourceCulture);
            }
        }
        
        public static string IDS_FormField_BuyQuantity {
            get {
                return ResourceManager.GetString("IDS_FormField_BuyQuantity", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Discount {
            get {
                return ResourceManager.GetString("IDS_FormField_Discount", resourceCulture);
            }
        }
        
        public static string IDS_FormField_DiscountValueType {
            get {
                return ResourceManager.GetString("IDS_FormField_DiscountValueType", resourceCulture);
            }
        }
    }
}
