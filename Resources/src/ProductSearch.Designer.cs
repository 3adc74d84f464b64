namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ProductSearch {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProductSearch() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ProductSearch", typeof(ProductSearch).Assembly);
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
        
        public static string IDS_Button_Search {
            get {
                return ResourceManager.GetString("IDS_Button_Search", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblBrandCategory {
            get {
                return ResourceManager.GetString("IDS_FormField_lblBrandCategory", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblMaxSalePirce {
            get {
                return ResourceManager.GetString("IDS_FormField_lblMaxSalePirce", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblMinSalePirce {
            get {
                return ResourceManager.GetString("IDS_FormField_lblMinSalePirce", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblPageSize {
            get {
                return ResourceManager.GetString("IDS_FormField_lblPageSize", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblProductPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_lblProductPrice", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblProductTypes {
            get {
                return ResourceManager.GetString("IDS_FormField_lblProductTypes", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblSearchText {
            get {
                return ResourceManager.GetString("IDS_FormField_lblSearchText", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblSearchText_ToolTip {
            get {
                return ResourceManager.GetString("IDS_FormField_lblSearchText_ToolTip", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblSKU {
            get {
                return ResourceManager.GetString("IDS_FormField_lblSKU", resourceCulture);
            }
        }
        
        public static string IDS_FormField_litSelectQuery {
            get {
                return ResourceManager.GetString("IDS_FormField_litSelectQuery", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblCategory {
            get {
                return ResourceManager.GetString("IDS_FromField_lblCategory", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblIsActive {
            get {
                return ResourceManager.GetString("IDS_FromField_lblIsActive", resourceCulture);
            }
        }
    }
}
