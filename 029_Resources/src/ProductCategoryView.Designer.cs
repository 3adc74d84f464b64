namespace Resources {
    
    
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ProductCategoryView {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal ProductCategoryView() {
        }
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ProductCategoryView", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        internal static string IDS_ErrorMessage_CategoryDesc_ErrorFormat {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_CategoryDesc_ErrorFormat", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_CategoryName_ErrorFormat {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_CategoryName_ErrorFormat", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_DisplaySequence {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DisplaySequence", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_ParentCategory {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ParentCategory", resourceCulture);
            }
        }
        internal static string IDS_FormField_Buy {
            get {
                return ResourceManager.GetString("IDS_FormField_Buy", resourceCulture);
            }
        }
        internal static string IDS_FormField_CategoryDesc {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryDesc", resourceCulture);
            }
        }
        internal static string IDS_FormField_CategoryDisplaySequence {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryDisplaySequence", resourceCulture);
            }
        }
        internal static string IDS_FormField_CategoryIcon {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryIcon", resourceCulture);
            }
        }
        internal static string IDS_FormField_CategoryName {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryName", resourceCulture);
            }
        }
        internal static string IDS_FormField_CategoryNote {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryNote", resourceCulture);
            }
        }
        internal static string IDS_FormField_CategoryOpetion {
            get {
                return ResourceManager.GetString("IDS_FormField_CategoryOpetion", resourceCulture);
            }
        }
        internal static string IDS_FormField_MetaDesc_Help {
            get {
                return ResourceManager.GetString("IDS_FormField_MetaDesc_Help", resourceCulture);
            }
        }
        internal static string IDS_FormField_MetaKeywords_Help {
            get {
                return ResourceManager.GetString("IDS_FormField_MetaKeywords_Help", resourceCulture);
            }
        }
        internal static string IDS_FormField_PageDesc {
            get {
                return ResourceManager.GetString("IDS_FormField_PageDesc", resourceCulture);
            }
        }
        internal static string IDS_FormField_PagekeyWords {
            get {
                return ResourceManager.GetString("IDS_FormField_PagekeyWords", resourceCulture);
            }
        }
        internal static string IDS_FormField_ParentCategory {
            get {
                return ResourceManager.GetString("IDS_FormField_ParentCategory", resourceCulture);
            }
        }
        internal static string IDS_FormField_ProductType {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductType", resourceCulture);
            }
        }
        internal static string IDS_Label_AboutCategory {
            get {
                return ResourceManager.GetString("IDS_Label_AboutCategory", resourceCulture);
            }
        }
        internal static string IDS_Label_Hotsale {
            get {
                return ResourceManager.GetString("IDS_Label_Hotsale", resourceCulture);
            }
        }
        internal static string IDS_Label_Latest {
            get {
                return ResourceManager.GetString("IDS_Label_Latest", resourceCulture);
            }
        }
        internal static string IDS_Label_ProductType {
            get {
                return ResourceManager.GetString("IDS_Label_ProductType", resourceCulture);
            }
        }
        internal static string IDS_Label_Recommend {
            get {
                return ResourceManager.GetString("IDS_Label_Recommend", resourceCulture);
            }
        }
        internal static string IDS_Label_Special {
            get {
                return ResourceManager.GetString("IDS_Label_Special", resourceCulture);
            }
        }
    }
}
