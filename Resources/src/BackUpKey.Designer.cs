namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class BackUpKey {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BackUpKey() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.BackUpKey", typeof(BackUpKey).Assembly);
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
        
        public static string IDS_Button_DownLoad {
            get {
                return ResourceManager.GetString("IDS_Button_DownLoad", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_BackupFileExits {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_BackupFileExits", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_PassWord_length {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_PassWord_length", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_PassWord_NotInput {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_PassWord_NotInput", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblBackupPassWord {
            get {
                return ResourceManager.GetString("IDS_FromField_lblBackupPassWord", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblBackupPassWordCompre {
            get {
                return ResourceManager.GetString("IDS_FromField_lblBackupPassWordCompre", resourceCulture);
            }
        }
        
        public static string IDS_Help_Message {
            get {
                return ResourceManager.GetString("IDS_Help_Message", resourceCulture);
            }
        }
        
        public static string IDS_HelpTitle {
            get {
                return ResourceManager.GetString("IDS_HelpTitle", resourceCulture);
            }
        }
        
        public static string IDS_Message_AgainPassword_Description {
            get {
                return ResourceManager.GetString("IDS_Message_AgainPassword_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_OkMessage {
            get {
                return ResourceManager.GetString("IDS_Message_OkMessage", resourceCulture);
            }
        }
        
        public static string IDS_Message_Password_Description {
            get {
                return ResourceManager.GetString("IDS_Message_Password_Description", resourceCulture);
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
