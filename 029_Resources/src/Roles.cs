using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Resources
{
    [GeneratedCode("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    [DebuggerNonUserCode]
    internal class Roles
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Roles()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Resources.Roles", Assembly.Load("App_GlobalResources"));
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string IDS_ErrorMessage_NoChoise { get { return ResourceManager.GetString("IDS_ErrorMessage_NoChoise", resourceCulture); } }
        internal static string IDS_ErrorMessage_Redundant_Name { get { return ResourceManager.GetString("IDS_ErrorMessage_Redundant_Name", resourceCulture); } }
        internal static string IDS_ErrorMessage_RoleDesc { get { return ResourceManager.GetString("IDS_ErrorMessage_RoleDesc", resourceCulture); } }
        internal static string IDS_ErrorMessage_RoleName { get { return ResourceManager.GetString("IDS_ErrorMessage_RoleName", resourceCulture); } }
        internal static string IDS_ErrorMessage_SystemEstablishRole { get { return ResourceManager.GetString("IDS_ErrorMessage_SystemEstablishRole", resourceCulture); } }
        internal static string IDS_FormField_RolesDesc { get { return ResourceManager.GetString("IDS_FormField_RolesDesc", resourceCulture); } }
        internal static string IDS_FormField_RolesName { get { return ResourceManager.GetString("IDS_FormField_RolesName", resourceCulture); } }
        internal static string IDS_Header_RolesDesc { get { return ResourceManager.GetString("IDS_Header_RolesDesc", resourceCulture); } }
        internal static string IDS_Header_RolesName { get { return ResourceManager.GetString("IDS_Header_RolesName", resourceCulture); } }
        internal static string IDS_LinkButton_UserRolesPurview { get { return ResourceManager.GetString("IDS_LinkButton_UserRolesPurview", resourceCulture); } }
        internal static string IDS_LinkButton_ViewUser { get { return ResourceManager.GetString("IDS_LinkButton_ViewUser", resourceCulture); } }
        internal static string IDS_Message_AddRole_Success { get { return ResourceManager.GetString("IDS_Message_AddRole_Success", resourceCulture); } }
        internal static string IDS_Message_DeleteSuccess { get { return ResourceManager.GetString("IDS_Message_DeleteSuccess", resourceCulture); } }
        internal static string IDS_PageDesc { get { return ResourceManager.GetString("IDS_PageDesc", resourceCulture); } }
        internal static string IDS_PageTitle { get { return ResourceManager.GetString("IDS_PageTitle", resourceCulture); } }
        internal static string IDS_Title_AddUserGroup { get { return ResourceManager.GetString("IDS_Title_AddUserGroup", resourceCulture); } }
    }
}
