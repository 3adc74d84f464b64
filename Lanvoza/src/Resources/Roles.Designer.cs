namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Roles {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Roles() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Roles", System.Reflection.Assembly.Load("App_GlobalResources"));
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
        
        internal static string IDS_ErrorMessage_NoChoise {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NoChoise", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_Redundant_Name {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Redundant_Name", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_RoleDesc {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_RoleDesc", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_RoleName {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_RoleName", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_SystemEstablishRole {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_SystemEstablishRole", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_RolesDesc {
            get {
                return ResourceManager.GetString("IDS_FormField_RolesDesc", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_RolesName {
            get {
                return ResourceManager.GetString("IDS_FormField_RolesName", resourceCulture);
            }
        }
        
        internal static string IDS_Header_RolesDesc {
            get {
                return ResourceManager.GetString("IDS_Header_RolesDesc", resourceCulture);
            }
        }
        
        internal static string IDS_Header_RolesName {
            get {
                return ResourceManager.GetString("IDS_Header_RolesName", resourceCulture);
            }
        }
        
        internal static string IDS_LinkButton_UserRolesPurview {
            get {
                return ResourceManager.GetString("IDS_LinkButton_UserRolesPurview", resourceCulture);
            }
        }
        
        internal static string IDS_LinkButton_ViewUser {
            get {
                return ResourceManager.GetString("IDS_LinkButton_ViewUser", resourceCulture);
            }
        }
        
        internal static string IDS_Message_AddRole_Success {
            get {
                return ResourceManager.GetString("IDS_Message_AddRole_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_DeleteSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteSuccess", resourceCulture);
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
    }
}
