namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class ProductTypes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ProductTypes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ProductTypes", typeof(ProductTypes).Assembly);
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
        
        public static string IDS_Button_ProductTypeExport {
            get {
                return ResourceManager.GetString("IDS_Button_ProductTypeExport", resourceCulture);
            }
        }
        
        public static string IDS_Button_ProductTypeImport {
            get {
                return ResourceManager.GetString("IDS_Button_ProductTypeImport", resourceCulture);
            }
        }
        
        public static string IDS_Help_Remark {
            get {
                return ResourceManager.GetString("IDS_Help_Remark", resourceCulture);
            }
        }
        
        public static string IDS_Help_TypeMane {
            get {
                return ResourceManager.GetString("IDS_Help_TypeMane", resourceCulture);
            }
        }
        
        public static string IDS_Lable_AddType {
            get {
                return ResourceManager.GetString("IDS_Lable_AddType", resourceCulture);
            }
        }
        
        public static string IDS_Lable_Remark {
            get {
                return ResourceManager.GetString("IDS_Lable_Remark", resourceCulture);
            }
        }
        
        public static string IDS_Lable_TypeName {
            get {
                return ResourceManager.GetString("IDS_Lable_TypeName", resourceCulture);
            }
        }
        
        public static string IDS_Link_Attribute {
            get {
                return ResourceManager.GetString("IDS_Link_Attribute", resourceCulture);
            }
        }
        
        public static string IDS_Message_AddError {
            get {
                return ResourceManager.GetString("IDS_Message_AddError", resourceCulture);
            }
        }
        
        public static string IDS_Message_AddSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_AddSuccess", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeleteCheck {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteCheck", resourceCulture);
            }
        }
        
        public static string IDS_Message_NoCheck {
            get {
                return ResourceManager.GetString("IDS_Message_NoCheck", resourceCulture);
            }
        }
        
        public static string IDS_Message_ProductTypeSelectionEmpty {
            get {
                return ResourceManager.GetString("IDS_Message_ProductTypeSelectionEmpty", resourceCulture);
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
