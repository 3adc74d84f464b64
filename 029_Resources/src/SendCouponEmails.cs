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
    internal class SendCouponEmails
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal SendCouponEmails()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Resources.SendCouponEmails", Assembly.Load("App_GlobalResources"));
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

        internal static string IDM_help01 { get { return ResourceManager.GetString("IDM_help01", resourceCulture); } }
        internal static string IDS_Button_Send { get { return ResourceManager.GetString("IDS_Button_Send", resourceCulture); } }
        internal static string IDS_FormField_CouponName { get { return ResourceManager.GetString("IDS_FormField_CouponName", resourceCulture); } }
        internal static string IDS_FormField_Label_Return { get { return ResourceManager.GetString("IDS_FormField_Label_Return", resourceCulture); } }
        internal static string IDS_FormField_MailTitle { get { return ResourceManager.GetString("IDS_FormField_MailTitle", resourceCulture); } }
        internal static string IDS_Message_AddSendCouponEmails_Error { get { return ResourceManager.GetString("IDS_Message_AddSendCouponEmails_Error", resourceCulture); } }
        internal static string IDS_Message_AddSendCouponEmails_Success { get { return ResourceManager.GetString("IDS_Message_AddSendCouponEmails_Success", resourceCulture); } }
        internal static string IDS_PageDesc { get { return ResourceManager.GetString("IDS_PageDesc", resourceCulture); } }
        internal static string IDS_PageTitle { get { return ResourceManager.GetString("IDS_PageTitle", resourceCulture); } }
    }
}
