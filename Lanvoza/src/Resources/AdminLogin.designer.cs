using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Resources
{
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class AdminLogin
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal AdminLogin()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("Resources.AdminLogin", Assembly.Load("App_GlobalResources"));
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string IDM_btn_ManagerLogin_Text
        {
            get { return ResourceManager.GetString("IDM_btn_ManagerLogin_Text", resourceCulture); }
        }

        internal static string IDM_Label_Desc1
        {
            get { return ResourceManager.GetString("IDM_Label_Desc1", resourceCulture); }
        }

        internal static string IDM_Label_Desc2
        {
            get { return ResourceManager.GetString("IDM_Label_Desc2", resourceCulture); }
        }

        internal static string IDM_Label_Desc3
        {
            get { return ResourceManager.GetString("IDM_Label_Desc3", resourceCulture); }
        }

        internal static string IDM_Label_Number
        {
            get { return ResourceManager.GetString("IDM_Label_Number", resourceCulture); }
        }

        internal static string IDM_lblForgetPassWord
        {
            get { return ResourceManager.GetString("IDM_lblForgetPassWord", resourceCulture); }
        }

        internal static string IDM_lblManagerPassWord
        {
            get { return ResourceManager.GetString("IDM_lblManagerPassWord", resourceCulture); }
        }

        internal static string IDM_lblManangerName
        {
            get { return ResourceManager.GetString("IDM_lblManangerName", resourceCulture); }
        }

        internal static string IDM_Login_Title
        {
            get { return ResourceManager.GetString("IDM_Login_Title", resourceCulture); }
        }

        internal static string IDS_AccessDenied_Message
        {
            get { return ResourceManager.GetString("IDS_AccessDenied_Message", resourceCulture); }
        }

        internal static string IDS_AccessDenied_Title
        {
            get { return ResourceManager.GetString("IDS_AccessDenied_Title", resourceCulture); }
        }

        internal static string IDS_AccountBanned
        {
            get { return ResourceManager.GetString("IDS_AccountBanned", resourceCulture); }
        }

        internal static string IDS_AccountDisapproved
        {
            get { return ResourceManager.GetString("IDS_AccountDisapproved", resourceCulture); }
        }

        internal static string IDS_AccountPending
        {
            get { return ResourceManager.GetString("IDS_AccountPending", resourceCulture); }
        }

        internal static string IDS_InvalidCredentials
        {
            get { return ResourceManager.GetString("IDS_InvalidCredentials", resourceCulture); }
        }

        internal static string IDS_LoginInfo
        {
            get { return ResourceManager.GetString("IDS_LoginInfo", resourceCulture); }
        }

        internal static string IDS_Login_Error
        {
            get { return ResourceManager.GetString("IDS_Login_Error", resourceCulture); }
        }

        internal static string IDS_ReservationsInfo
        {
            get { return ResourceManager.GetString("IDS_ReservationsInfo", resourceCulture); }
        }

        internal static string IDS_UnknownError
        {
            get { return ResourceManager.GetString("IDS_UnknownError", resourceCulture); }
        }
    }
}
