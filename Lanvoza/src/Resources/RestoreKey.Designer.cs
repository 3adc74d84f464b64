namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class RestoreKey {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal RestoreKey() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.RestoreKey", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string IDS_Button_btnRestoreKey {
            get {
                return ResourceManager.GetString("IDS_Button_btnRestoreKey", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_UnKownError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKownError", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_HelpMessage {
            get {
                return ResourceManager.GetString("IDS_FromField_HelpMessage", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_lblKeyFile {
            get {
                return ResourceManager.GetString("IDS_FromField_lblKeyFile", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_lblPassWord {
            get {
                return ResourceManager.GetString("IDS_FromField_lblPassWord", resourceCulture);
            }
        }
        
        internal static string IDS_Message_OkMessage {
            get {
                return ResourceManager.GetString("IDS_Message_OkMessage", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Password {
            get {
                return ResourceManager.GetString("IDS_Message_Password", resourceCulture);
            }
        }
        
        internal static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        
        internal static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
        
        internal static string IDS_RestoreKey_DownLoad {
            get {
                return ResourceManager.GetString("IDS_RestoreKey_DownLoad", resourceCulture);
            }
        }
        
        internal static string IDS_RestoreKey_Error {
            get {
                return ResourceManager.GetString("IDS_RestoreKey_Error", resourceCulture);
            }
        }
        
        internal static string IDS_RestoreKey_PassWord_NotInput {
            get {
                return ResourceManager.GetString("IDS_RestoreKey_PassWord_NotInput", resourceCulture);
            }
        }
        
        internal static string IDS_RestoreKey_SelectKeyFile {
            get {
                return ResourceManager.GetString("IDS_RestoreKey_SelectKeyFile", resourceCulture);
            }
        }
        
        internal static string IDS_RestoreKey_Success {
            get {
                return ResourceManager.GetString("IDS_RestoreKey_Success", resourceCulture);
            }
        }
    }
}
