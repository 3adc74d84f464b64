namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class EditProduct {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal EditProduct() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.EditProduct", typeof(EditProduct).Assembly);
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
        
        public static string IDS_Button_Return {
            get {
                return ResourceManager.GetString("IDS_Button_Return", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DuplicateSKU {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DuplicateSKU", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_ErrorAttribute {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ErrorAttribute", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_ErrorImage {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ErrorImage", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_ErrorRandPrice {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ErrorRandPrice", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_ErrorReleteProduct {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ErrorReleteProduct", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_ErrorSKUProduct {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ErrorSKUProduct", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_UnknowError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnknowError", resourceCulture);
            }
        }
        
        public static string IDS_Message_UpdateSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_UpdateSuccess", resourceCulture);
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
    }
}
