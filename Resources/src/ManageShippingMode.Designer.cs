namespace Resources
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    public class ManageShippingMode
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ManageShippingMode()
        {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Resources.ManageShippingMode", typeof(ManageShippingMode).Assembly);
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

        public static string IDS_ErrorMessage_DuplicateName
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_DuplicateName", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Gateway_length
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_Gateway_length", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Gateway_NotInpunt
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_Gateway_NotInpunt", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Name_NotInput
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_Name_NotInput", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_No_FreightCalculateType
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_No_FreightCalculateType", resourceCulture);
            }
        }

        public static string IDS_FromField_lblDescription
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblDescription", resourceCulture);
            }
        }

        public static string IDS_FromField_lblDisplaySequence
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblDisplaySequence", resourceCulture);
            }
        }

        public static string IDS_FromField_lblFreight
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblFreight", resourceCulture);
            }
        }

        public static string IDS_FromField_lblFreightCalculate
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblFreightCalculate", resourceCulture);
            }
        }

        public static string IDS_FromField_lblGateway
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblGateway", resourceCulture);
            }
        }

        public static string IDS_FromField_lblHelp01
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblHelp01", resourceCulture);
            }
        }

        public static string IDS_FromField_lblHelp03
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblHelp03", resourceCulture);
            }
        }

        public static string IDS_FromField_lblHelp05
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblHelp05", resourceCulture);
            }
        }

        public static string IDS_FromField_lblShippModeName
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblShippModeName", resourceCulture);
            }
        }
    }
}
