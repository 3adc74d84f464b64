namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PromoteSales {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal PromoteSales() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.PromoteSales", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        
        internal static string IDS_DataField_BuyToSend {
            get {
                return ResourceManager.GetString("IDS_DataField_BuyToSend", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_Discount {
            get {
                return ResourceManager.GetString("IDS_DataField_Discount", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_EngagedPromoteSales {
            get {
                return ResourceManager.GetString("IDS_DataField_EngagedPromoteSales", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_FeeFree {
            get {
                return ResourceManager.GetString("IDS_DataField_FeeFree", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_OverduePromoteSales {
            get {
                return ResourceManager.GetString("IDS_DataField_OverduePromoteSales", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_Present {
            get {
                return ResourceManager.GetString("IDS_DataField_Present", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_QuantityDiscount {
            get {
                return ResourceManager.GetString("IDS_DataField_QuantityDiscount", resourceCulture);
            }
        }

        internal static string IDS_ErrorMessage_TheSameCondition
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_TheSameCondition", resourceCulture);
            }
        }
    }
}
