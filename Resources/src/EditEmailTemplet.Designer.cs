namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class EditEmailTemplet {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EditEmailTemplet() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.EditEmailTemplet", typeof(EditEmailTemplet).Assembly);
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
        
        public static string IDS_Button_SaveEmailTemplet {
            get {
                return ResourceManager.GetString("IDS_Button_SaveEmailTemplet", resourceCulture);
            }
        }
        
        public static string IDS_FormField_EmailBody {
            get {
                return ResourceManager.GetString("IDS_FormField_EmailBody", resourceCulture);
            }
        }
        
        public static string IDS_FormField_EmailDescription {
            get {
                return ResourceManager.GetString("IDS_FormField_EmailDescription", resourceCulture);
            }
        }
        
        public static string IDS_FormField_EmailSubject {
            get {
                return ResourceManager.GetString("IDS_FormField_EmailSubject", resourceCulture);
            }
        }
        
        public static string IDS_FormField_EmailType {
            get {
                return ResourceManager.GetString("IDS_FormField_EmailType", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblReturn {
            get {
                return ResourceManager.GetString("IDS_FormField_lblReturn", resourceCulture);
            }
        }
        
        public static string IDS_FormField_MailPriority {
            get {
                return ResourceManager.GetString("IDS_FormField_MailPriority", resourceCulture);
            }
        }
        
        public static string IDS_FormField_TagDescription {
            get {
                return ResourceManager.GetString("IDS_FormField_TagDescription", resourceCulture);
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
        
        public static string IDS_SaveEmailTemplet_Success {
            get {
                return ResourceManager.GetString("IDS_SaveEmailTemplet_Success", resourceCulture);
            }
        }
    }
}
