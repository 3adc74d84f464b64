namespace Resources {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    internal class FeeFreeView {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal FeeFreeView() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Resources.FeeFreeView", System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string IDM_help01 {
            get {
                return ResourceManager.GetString("IDM_help01", resourceCulture);
            }
        }
        
        internal static string IDM_help02 {
            get {
                return ResourceManager.GetString("IDM_help02", resourceCulture);
            }
        }
        
        internal static string IDM_Invalid_FeeFree_Check {
            get {
                return ResourceManager.GetString("IDM_Invalid_FeeFree_Check", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_FeeFree_Amount_Length {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_FeeFree_Amount_Length", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_FeeFree_Amount_NotNumber {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_FeeFree_Amount_NotNumber", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_FeeFree_Check {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_FeeFree_Check", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Amount {
            get {
                return ResourceManager.GetString("IDS_FormField_Amount", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_PackingChargeFree {
            get {
                return ResourceManager.GetString("IDS_FormField_PackingChargeFree", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_ServiceChargeFree {
            get {
                return ResourceManager.GetString("IDS_FormField_ServiceChargeFree", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_ShipChargeFree {
            get {
                return ResourceManager.GetString("IDS_FormField_ShipChargeFree", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_ShipFreeItems {
            get {
                return ResourceManager.GetString("IDS_FormField_ShipFreeItems", resourceCulture);
            }
        }
    }
}
