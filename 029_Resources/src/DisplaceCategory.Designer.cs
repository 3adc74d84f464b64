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
    internal class DisplaceCategory {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal DisplaceCategory() {
        }
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.DisplaceCategory", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        internal static string IDS_Button_SaveCategory {
            get {
                return ResourceManager.GetString("IDS_Button_SaveCategory", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_ {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_NOValue {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NOValue", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_Null_Value {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Null_Value", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_Same_Value {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Same_Value", resourceCulture);
            }
        }
        internal static string IDS_FormField_CategoryFrom {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryFrom", resourceCulture);
            }
        }
        internal static string IDS_FormField_CategoryTo {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryTo", resourceCulture);
            }
        }
        internal static string IDS_Label_ReturnCategoryList {
            get {
                return ResourceManager.GetString("IDS_Label_ReturnCategoryList", resourceCulture);
            }
        }
        internal static string IDS_Message_Success_Num_From_To {
            get {
                return ResourceManager.GetString("IDS_Message_Success_Num_From_To", resourceCulture);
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
