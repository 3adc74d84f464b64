namespace Resources {
    
    
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class RestoreKey {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal RestoreKey() {
        }
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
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
        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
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
