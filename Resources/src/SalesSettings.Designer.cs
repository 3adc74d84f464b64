namespace Resources
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    public class SalesSettings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal SalesSettings()
        {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Resources.SalesSettings", typeof(SalesSettings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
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

        public static string IDS_btnChangeDateTimeSettings_Click_Msg_OK
        {
            get
            {
                return ResourceManager.GetString("IDS_btnChangeDateTimeSettings_Click_Msg_OK", resourceCulture);
            }
        }

        public static string IDS_btnChangeSalesSettings
        {
            get
            {
                return ResourceManager.GetString("IDS_btnChangeSalesSettings", resourceCulture);
            }
        }

        public static string IDS_help07
        {
            get
            {
                return ResourceManager.GetString("IDS_help07", resourceCulture);
            }
        }

        public static string IDS_lblReferralDeduct
        {
            get
            {
                return ResourceManager.GetString("IDS_lblReferralDeduct", resourceCulture);
            }
        }

        public static string IDS_PageDesc
        {
            get
            {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }

        public static string IDS_PageTitle
        {
            get
            {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}
