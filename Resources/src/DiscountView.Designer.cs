namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class DiscountView {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DiscountView() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.DiscountView", typeof(DiscountView).Assembly);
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
        
        public static string IDS_ErrorMessage_ValueType_Null {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ValueType_Null", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Amount {
            get {
                return ResourceManager.GetString("IDS_FormField_Amount", resourceCulture);
            }
        }
        
        public static string IDS_FormField_DiscountValue {
            get {
                return ResourceManager.GetString("IDS_FormField_DiscountValue", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ValueType {
            get {
                return ResourceManager.GetString("IDS_FormField_ValueType", resourceCulture);
            }
        }
        
        public static string IDS_Messag_DiscountAmount_ErrorFormat {
            get {
                return ResourceManager.GetString("IDS_Messag_DiscountAmount_ErrorFormat", resourceCulture);
            }
        }
        
        public static string IDS_Messag_DiscountValue_ErrorFormat {
            get {
                return ResourceManager.GetString("IDS_Messag_DiscountValue_ErrorFormat", resourceCulture);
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
        
        public static string IDS_Message_DiscountValue_NotMember {
            get {
                return ResourceManager.GetString("IDS_Message_DiscountValue_NotMember", resourceCulture);
            }
        }
    }
}
