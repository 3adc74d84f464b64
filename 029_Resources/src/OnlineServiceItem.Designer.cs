namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    internal class OnlineServiceItem {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal OnlineServiceItem() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.OnlineServiceItem", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        
        internal static string IDS_ErrorHelp_ServiceAccount {
            get {
                return ResourceManager.GetString("IDS_ErrorHelp_ServiceAccount", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorHelp_ServiceName {
            get {
                return ResourceManager.GetString("IDS_ErrorHelp_ServiceName", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_DeleteOnlineServiceItem_NoChoise {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DeleteOnlineServiceItem_NoChoise", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_DisplaySequence {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DisplaySequence", resourceCulture);
            }
        }
        
        internal static string IDS_GrdHead_ServiceAccount {
            get {
                return ResourceManager.GetString("IDS_GrdHead_ServiceAccount", resourceCulture);
            }
        }
        
        internal static string IDS_GrdHead_ServiceName {
            get {
                return ResourceManager.GetString("IDS_GrdHead_ServiceName", resourceCulture);
            }
        }
        
        internal static string IDS_GrdHead_ShopType {
            get {
                return ResourceManager.GetString("IDS_GrdHead_ShopType", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Display {
            get {
                return ResourceManager.GetString("IDS_Header_Display", resourceCulture);
            }
        }
        
        internal static string IDS_Header_IsShowItem {
            get {
                return ResourceManager.GetString("IDS_Header_IsShowItem", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Options {
            get {
                return ResourceManager.GetString("IDS_Header_Options", resourceCulture);
            }
        }
        
        internal static string IDS_help_IsShowItem {
            get {
                return ResourceManager.GetString("IDS_help_IsShowItem", resourceCulture);
            }
        }
        
        internal static string IDS_help_ItemType {
            get {
                return ResourceManager.GetString("IDS_help_ItemType", resourceCulture);
            }
        }
        
        internal static string IDS_help_ServiceAccount {
            get {
                return ResourceManager.GetString("IDS_help_ServiceAccount", resourceCulture);
            }
        }
        
        internal static string IDS_help_ServiceName {
            get {
                return ResourceManager.GetString("IDS_help_ServiceName", resourceCulture);
            }
        }
        
        internal static string IDS_Label_DisplaySequence {
            get {
                return ResourceManager.GetString("IDS_Label_DisplaySequence", resourceCulture);
            }
        }
        
        internal static string IDS_Label_IsShowItem {
            get {
                return ResourceManager.GetString("IDS_Label_IsShowItem", resourceCulture);
            }
        }
        
        internal static string IDS_Label_ItemType {
            get {
                return ResourceManager.GetString("IDS_Label_ItemType", resourceCulture);
            }
        }
        
        internal static string IDS_Label_ServiceAccount {
            get {
                return ResourceManager.GetString("IDS_Label_ServiceAccount", resourceCulture);
            }
        }
        
        internal static string IDS_Label_ServiceName {
            get {
                return ResourceManager.GetString("IDS_Label_ServiceName", resourceCulture);
            }
        }
        
        internal static string IDS_Literal_AddOnlineServiceItem {
            get {
                return ResourceManager.GetString("IDS_Literal_AddOnlineServiceItem", resourceCulture);
            }
        }
        
        internal static string IDS_Literal_PostOnlineServiceItem {
            get {
                return ResourceManager.GetString("IDS_Literal_PostOnlineServiceItem", resourceCulture);
            }
        }
        
        internal static string IDS_Literal_SetOnlineServiceItem {
            get {
                return ResourceManager.GetString("IDS_Literal_SetOnlineServiceItem", resourceCulture);
            }
        }
        
        internal static string IDS_Message_AddOnlineServiceItem_NoSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_AddOnlineServiceItem_NoSuccess", resourceCulture);
            }
        }
        
        internal static string IDS_Message_AddOnlineServiceItem_Success {
            get {
                return ResourceManager.GetString("IDS_Message_AddOnlineServiceItem_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_DeleteChoiseOnlineServiceItem_Success {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteChoiseOnlineServiceItem_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_DeleteOnlineServiceItem_NoSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteOnlineServiceItem_NoSuccess", resourceCulture);
            }
        }
        
        internal static string IDS_Message_DeleteOnlineServiceItem_Success {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteOnlineServiceItem_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_PostOnlineServiceItem_NoSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_PostOnlineServiceItem_NoSuccess", resourceCulture);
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
