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
    internal class FriendlyLink {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal FriendlyLink() {
        }
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.FriendlyLink", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        internal static string IDS_ErrorMessage_DisplaySequence {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DisplaySequence", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_ImageHeight {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ImageHeight", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_ImageUrl {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ImageUrl", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_ImageWidth {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ImageWidth", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_LinkUrl {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_LinkUrl", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_NoChoise {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NoChoise", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_NoDelete {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NoDelete", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_Title {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Title", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_UnKnowError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKnowError", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_Visible {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Visible", resourceCulture);
            }
        }
        internal static string IDS_FormField_DisplaySequence {
            get {
                return ResourceManager.GetString("IDS_FormField_DisplaySequence", resourceCulture);
            }
        }
        internal static string IDS_FormField_ImageHeight {
            get {
                return ResourceManager.GetString("IDS_FormField_ImageHeight", resourceCulture);
            }
        }
        internal static string IDS_FormField_ImageUrl {
            get {
                return ResourceManager.GetString("IDS_FormField_ImageUrl", resourceCulture);
            }
        }
        internal static string IDS_FormField_ImageWidth {
            get {
                return ResourceManager.GetString("IDS_FormField_ImageWidth", resourceCulture);
            }
        }
        internal static string IDS_FormField_LinkUrl {
            get {
                return ResourceManager.GetString("IDS_FormField_LinkUrl", resourceCulture);
            }
        }
        internal static string IDS_FormField_Title {
            get {
                return ResourceManager.GetString("IDS_FormField_Title", resourceCulture);
            }
        }
        internal static string IDS_FormField_Visible {
            get {
                return ResourceManager.GetString("IDS_FormField_Visible", resourceCulture);
            }
        }
        internal static string IDS_Header_Display {
            get {
                return ResourceManager.GetString("IDS_Header_Display", resourceCulture);
            }
        }
        internal static string IDS_Header_ImageUrl {
            get {
                return ResourceManager.GetString("IDS_Header_ImageUrl", resourceCulture);
            }
        }
        internal static string IDS_Header_LinkUrl {
            get {
                return ResourceManager.GetString("IDS_Header_LinkUrl", resourceCulture);
            }
        }
        internal static string IDS_Header_Title {
            get {
                return ResourceManager.GetString("IDS_Header_Title", resourceCulture);
            }
        }
        internal static string IDS_Header_Visible {
            get {
                return ResourceManager.GetString("IDS_Header_Visible", resourceCulture);
            }
        }
        internal static string IDS_LogoDec {
            get {
                return ResourceManager.GetString("IDS_LogoDec", resourceCulture);
            }
        }
        internal static string IDS_Message_AddFriendlyLink_Success {
            get {
                return ResourceManager.GetString("IDS_Message_AddFriendlyLink_Success", resourceCulture);
            }
        }
        internal static string IDS_Message_DeleteFriendlyLink_Success {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteFriendlyLink_Success", resourceCulture);
            }
        }
        internal static string IDS_Message_DeleteFriendlyLink_SuccessNum {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteFriendlyLink_SuccessNum", resourceCulture);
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
        internal static string IDS_Title_AddUserGroup {
            get {
                return ResourceManager.GetString("IDS_Title_AddUserGroup", resourceCulture);
            }
        }
        internal static string IDS_Title_PostUserGroup {
            get {
                return ResourceManager.GetString("IDS_Title_PostUserGroup", resourceCulture);
            }
        }
    }
}
