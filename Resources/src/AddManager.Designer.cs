namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class AddManager {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AddManager() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.AddManager", typeof(AddManager).Assembly);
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
        
        public static string IDS_Button_ToManager {
            get {
                return ResourceManager.GetString("IDS_Button_ToManager", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DisallowedUsername {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DisallowedUsername", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DuplicateEmailAddress {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DuplicateEmailAddress", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DuplicateUsername {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DuplicateUsername", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_InValidEmail {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_InValidEmail", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_InValidPassWord {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_InValidPassWord", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Role {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Role", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_UnKownError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKownError", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblAddNewList {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAddNewList", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblRole {
            get {
                return ResourceManager.GetString("IDS_FromField_lblRole", resourceCulture);
            }
        }
        
        public static string IDS_Message_Create_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Create_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Role_Select {
            get {
                return ResourceManager.GetString("IDS_Message_Role_Select", resourceCulture);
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
