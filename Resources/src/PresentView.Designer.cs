namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class PresentView {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal PresentView() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.PresentView", typeof(PresentView).Assembly);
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
        
        public static string IDS_FormField_Amount {
            get {
                return ResourceManager.GetString("IDS_FormField_Amount", resourceCulture);
            }
        }
        
        public static string IDS_FormField_PresentCount {
            get {
                return ResourceManager.GetString("IDS_FormField_PresentCount", resourceCulture);
            }
        }
        
        public static string IDS_Head_CostPrice {
            get {
                return ResourceManager.GetString("IDS_Head_CostPrice", resourceCulture);
            }
        }
        
        public static string IDS_Head_GiftName {
            get {
                return ResourceManager.GetString("IDS_Head_GiftName", resourceCulture);
            }
        }
        
        public static string IDS_Head_SalePrice {
            get {
                return ResourceManager.GetString("IDS_Head_SalePrice", resourceCulture);
            }
        }
        
        public static string IDS_Head_Stock {
            get {
                return ResourceManager.GetString("IDS_Head_Stock", resourceCulture);
            }
        }
        
        public static string IDS_Label_CheckedGifts {
            get {
                return ResourceManager.GetString("IDS_Label_CheckedGifts", resourceCulture);
            }
        }
        
        public static string IDS_Label_CheckGifts {
            get {
                return ResourceManager.GetString("IDS_Label_CheckGifts", resourceCulture);
            }
        }
        
        public static string IDS_Label_Gifts {
            get {
                return ResourceManager.GetString("IDS_Label_Gifts", resourceCulture);
            }
        }
        
        public static string IDS_Label_Keyword {
            get {
                return ResourceManager.GetString("IDS_Label_Keyword", resourceCulture);
            }
        }
        
        public static string IDS_Message_Amount_ErrorFormat {
            get {
                return ResourceManager.GetString("IDS_Message_Amount_ErrorFormat", resourceCulture);
            }
        }
        
        public static string IDS_Message_Amount_NotMember {
            get {
                return ResourceManager.GetString("IDS_Message_Amount_NotMember", resourceCulture);
            }
        }
        
        public static string IDS_Message_NullGifts {
            get {
                return ResourceManager.GetString("IDS_Message_NullGifts", resourceCulture);
            }
        }
    }
}
