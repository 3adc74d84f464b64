namespace Resources {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    internal class RelatedProductsView {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal RelatedProductsView() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Resources.RelatedProductsView", System.Reflection.Assembly.Load("App_GlobalResources"));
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
        
        internal static string IDS_ErrorMessage_RelatedProductRequired {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_RelatedProductRequired", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_OtherRelatedType {
            get {
                return ResourceManager.GetString("IDS_FormField_OtherRelatedType", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_ProductCategory {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductCategory", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_RelatedProduct {
            get {
                return ResourceManager.GetString("IDS_FormField_RelatedProduct", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_RelatedType {
            get {
                return ResourceManager.GetString("IDS_FormField_RelatedType", resourceCulture);
            }
        }
    }
}
