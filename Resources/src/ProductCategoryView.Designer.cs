namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class ProductCategoryView {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ProductCategoryView() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ProductCategoryView", typeof(ProductCategoryView).Assembly);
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
        
        public static string IDS_ErrorMessage_CategoryDesc_ErrorFormat {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_CategoryDesc_ErrorFormat", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_CategoryName_ErrorFormat {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_CategoryName_ErrorFormat", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DisplaySequence {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DisplaySequence", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_ParentCategory {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ParentCategory", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Buy {
            get {
                return ResourceManager.GetString("IDS_FormField_Buy", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CategoryDesc {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryDesc", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CategoryDisplaySequence {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryDisplaySequence", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CategoryIcon {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryIcon", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CategoryName {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryName", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CategoryNote {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryNote", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CategoryOpetion {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryOpetion", resourceCulture);
            }
        }
        
        public static string IDS_FormField_MetaDesc_Help {
            get {
                return ResourceManager.GetString("IDS_FormField_MetaDesc_Help", resourceCulture);
            }
        }
        
        public static string IDS_FormField_MetaKeywords_Help {
            get {
                return ResourceManager.GetString("IDS_FormField_MetaKeywords_Help", resourceCulture);
            }
        }
        
        public static string IDS_FormField_PageDesc {
            get {
                return ResourceManager.GetString("IDS_FormField_PageDesc", resourceCulture);
            }
        }
        
        public static string IDS_FormField_PagekeyWords {
            get {
                return ResourceManager.GetString("IDS_FormField_PagekeyWords", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ParentCategory {
            get {
                return ResourceManager.GetString("IDS_FormField_ParentCategory", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ProductType {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductType", resourceCulture);
            }
        }
        
        public static string IDS_Label_AboutCategory {
            get {
                return ResourceManager.GetString("IDS_Label_AboutCategory", resourceCulture);
            }
        }
        
        public static string IDS_Label_Hotsale {
            get {
                return ResourceManager.GetString("IDS_Label_Hotsale", resourceCulture);
            }
        }
        
        public static string IDS_Label_Latest {
            get {
                return ResourceManager.GetString("IDS_Label_Latest", resourceCulture);
            }
        }
        
        public static string IDS_Label_ProductType {
            get {
                return ResourceManager.GetString("IDS_Label_ProductType", resourceCulture);
            }
        }
        
        public static string IDS_Label_Recommend {
            get {
                return ResourceManager.GetString("IDS_Label_Recommend", resourceCulture);
            }
        }
        
        public static string IDS_Label_Special {
            get {
                return ResourceManager.GetString("IDS_Label_Special", resourceCulture);
            }
        }
    }
}
