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
    internal class ProductListItems {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal ProductListItems() {
        }
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ProductListItems", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        internal static string IDS_Button_Completed {
            get {
                return ResourceManager.GetString("IDS_Button_Completed", resourceCulture);
            }
        }
        
        internal static string IDS_Button_Delete {
            get {
                return ResourceManager.GetString("IDS_Button_Delete", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_No_Check {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_No_Check", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_UnKown_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKown_Error", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_lblAddListItem {
            get {
                return ResourceManager.GetString("IDS_FormField_lblAddListItem", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_lblProductLists {
            get {
                return ResourceManager.GetString("IDS_FormField_lblProductLists", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_lblCurrentAttribute {
            get {
                return ResourceManager.GetString("IDS_FromField_lblCurrentAttribute", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_lblRemove {
            get {
                return ResourceManager.GetString("IDS_FromField_lblRemove", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Descrpiton {
            get {
                return ResourceManager.GetString("IDS_Header_Descrpiton", resourceCulture);
            }
        }
        
        internal static string IDS_Header_DisplaySequence {
            get {
                return ResourceManager.GetString("IDS_Header_DisplaySequence", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Operating {
            get {
                return ResourceManager.GetString("IDS_Header_Operating", resourceCulture);
            }
        }
        
        internal static string IDS_Header_ProductName {
            get {
                return ResourceManager.GetString("IDS_Header_ProductName", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Sort {
            get {
                return ResourceManager.GetString("IDS_Header_Sort", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Delete_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Delete_Success_Number {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success_Number", resourceCulture);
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
        
        internal static string IDS_ProductLists_PleaseSelect {
            get {
                return ResourceManager.GetString("IDS_ProductLists_PleaseSelect", resourceCulture);
            }
        }
        
        internal static string IDS_Title {
            get {
                return ResourceManager.GetString("IDS_Title", resourceCulture);
            }
        }
    }
}
