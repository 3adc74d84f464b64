namespace Resources
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    public class SetProductMemberPrice
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal SetProductMemberPrice()
        {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Resources.SetProductMemberPrice", typeof(SetProductMemberPrice).Assembly);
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

        public static string IDS_Button_Back
        {
            get
            {
                return ResourceManager.GetString("IDS_Button_Back", resourceCulture);
            }
        }

        public static string IDS_Button_Completed
        {
            get
            {
                return ResourceManager.GetString("IDS_Button_Completed", resourceCulture);
            }
        }

        public static string IDS_Button_Settings
        {
            get
            {
                return ResourceManager.GetString("IDS_Button_Settings", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_PleaseCheck
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_PleaseCheck", resourceCulture);
            }
        }

        public static string IDS_FormField_lblMemberRank
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_lblMemberRank", resourceCulture);
            }
        }

        public static string IDS_Header_CostPrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_CostPrice", resourceCulture);
            }
        }

        public static string IDS_Header_MarketPrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_MarketPrice", resourceCulture);
            }
        }

        public static string IDS_Header_MemberPrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_MemberPrice", resourceCulture);
            }
        }

        public static string IDS_Header_ProductName
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_ProductName", resourceCulture);
            }
        }

        public static string IDS_Header_Profit
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Profit", resourceCulture);
            }
        }

        public static string IDS_Header_SalePrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_SalePrice", resourceCulture);
            }
        }

        public static string IDS_Header_SKU
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_SKU", resourceCulture);
            }
        }

        public static string IDS_Label_CurrentMemberRank
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_CurrentMemberRank", resourceCulture);
            }
        }

        public static string IDS_Message_Add_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_Add_Error", resourceCulture);
            }
        }

        public static string IDS_Message_Add_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_Add_Success", resourceCulture);
            }
        }

        public static string IDS_Message_Add_Success_Number
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_Add_Success_Number", resourceCulture);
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
