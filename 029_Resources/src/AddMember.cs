using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Resources
{
    [DebuggerNonUserCode]
    [GeneratedCode("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    internal class AddMember
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal AddMember()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Resources.AddMember", Assembly.Load("App_GlobalResources"));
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

        internal static string IDS_Button_ToManagerMember { get { return ResourceManager.GetString("IDS_Button_ToManagerMember", resourceCulture); } }
        internal static string IDS_ErrorMessage_DisallowedUsername { get { return ResourceManager.GetString("IDS_ErrorMessage_DisallowedUsername", resourceCulture); } }
        internal static string IDS_ErrorMessage_DuplicateEmailAddress { get { return ResourceManager.GetString("IDS_ErrorMessage_DuplicateEmailAddress", resourceCulture); } }
        internal static string IDS_ErrorMessage_DuplicateUsername { get { return ResourceManager.GetString("IDS_ErrorMessage_DuplicateUsername", resourceCulture); } }
        internal static string IDS_ErrorMessage_InValidEmail { get { return ResourceManager.GetString("IDS_ErrorMessage_InValidEmail", resourceCulture); } }
        internal static string IDS_ErrorMessage_InValidPassWord { get { return ResourceManager.GetString("IDS_ErrorMessage_InValidPassWord", resourceCulture); } }
        internal static string IDS_ErrorMessage_MemberRank { get { return ResourceManager.GetString("IDS_ErrorMessage_MemberRank", resourceCulture); } }
        internal static string IDS_ErrorMessage_UnKownError { get { return ResourceManager.GetString("IDS_ErrorMessage_UnKownError", resourceCulture); } }
        internal static string IDS_FromField_lblAddNewList { get { return ResourceManager.GetString("IDS_FromField_lblAddNewList", resourceCulture); } }
        internal static string IDS_FromField_lblRole { get { return ResourceManager.GetString("IDS_FromField_lblRole", resourceCulture); } }
        internal static string IDS_Message_Create_Success { get { return ResourceManager.GetString("IDS_Message_Create_Success", resourceCulture); } }
        internal static string IDS_Message_MemberRank_Select { get { return ResourceManager.GetString("IDS_Message_MemberRank_Select", resourceCulture); } }
        internal static string IDS_PageDesc { get { return ResourceManager.GetString("IDS_PageDesc", resourceCulture); } }
        internal static string IDS_PageTitle { get { return ResourceManager.GetString("IDS_PageTitle", resourceCulture); } }
    }
}
