using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;

namespace Resources
{
    [GeneratedCode("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [DebuggerNonUserCode]
    internal class TQOnlineServerSet
    {
        private static System.Resources.ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal TQOnlineServerSet()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager("Resources.TQOnlineServerSet", Assembly.Load("App_GlobalResources"));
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

        internal static string IDS_PageTitle
        {
            get
            {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
        internal static string IDS_PageDesc
        {
            get
            {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        internal static string IDS_FrontMessageError_TQCode
        {
            get
            {
                return ResourceManager.GetString("IDS_FrontMessageError_TQCode", resourceCulture);
            }
        }
        internal static string IDS_FrontMessage_TQCode
        {
            get 
            {
                return ResourceManager.GetString("IDS_FrontMessage_TQCode", resourceCulture);
            }
        }
        internal static string IDS_FrontMessage_EnableTQ
        {
            get 
            {
                return ResourceManager.GetString("IDS_FrontMessage_EnableTQ", resourceCulture);
            }
        }
        internal static string IDS_Field_EnableTQ
        {
            get
            {
                return ResourceManager.GetString("IDS_Field_EnableTQ", resourceCulture);
            }
        }
        internal static string IDS_Field_TQCode
        {
            get
            {
                return ResourceManager.GetString("IDS_Field_TQCode", resourceCulture);
            }
        }
        internal static string IDS_Field_btnSet
        {
            get
            {
                return ResourceManager.GetString("IDS_Field_btnSet", resourceCulture);
            }
        }

        internal static string IDS_MessageError_TQCode
        {
            get
            {
                return ResourceManager.GetString("IDS_MessageError_TQCode", resourceCulture);
            }
        }
        internal static string IDS_Message_SetSuccess
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_SetSuccess", resourceCulture);
            }
        }
    }
}
