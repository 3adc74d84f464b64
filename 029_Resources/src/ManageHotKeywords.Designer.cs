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
    internal class ManageHotKeywords {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal ManageHotKeywords() {
        }
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ManageHotKeywords", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        internal static string IDS_Button_AddSubmit {
            get {
                return ResourceManager.GetString("IDS_Button_AddSubmit", resourceCulture);
            }
        }
        internal static string IDS_Button_Cancel {
            get {
                return ResourceManager.GetString("IDS_Button_Cancel", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_Delete_Select {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Delete_Select", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_Keywords {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Keywords", resourceCulture);
            }
        }
        internal static string IDS_FormField_Keywords {
            get {
                return ResourceManager.GetString("IDS_FormField_Keywords", resourceCulture);
            }
        }
        internal static string IDS_FormField_Title {
            get {
                return ResourceManager.GetString("IDS_FormField_Title", resourceCulture);
            }
        }
        internal static string IDS_Header_Keywords {
            get {
                return ResourceManager.GetString("IDS_Header_Keywords", resourceCulture);
            }
        }
        internal static string IDS_Header_Sort {
            get {
                return ResourceManager.GetString("IDS_Header_Sort", resourceCulture);
            }
        }
        internal static string IDS_Message_Create_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Create_Success", resourceCulture);
            }
        }
        internal static string IDS_Message_Delete_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success", resourceCulture);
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
    }
}
