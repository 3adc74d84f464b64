namespace Resources
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    public class TopCategories
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal TopCategories()
        {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Resources.TopCategories", typeof(TopCategories).Assembly);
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

        public static string IDS_ErrorMessage_CategoryName_ErrorFormat
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_CategoryName_ErrorFormat", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_CheckSelected
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_CheckSelected", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_DisplaySequence
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_DisplaySequence", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_RewriteNameFormat
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_RewriteNameFormat", resourceCulture);
            }
        }

        public static string IDS_FormField_Buy
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_Buy", resourceCulture);
            }
        }

        public static string IDS_FormField_CategoryDisplaySequence
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_CategoryDisplaySequence", resourceCulture);
            }
        }

        public static string IDS_FormField_CategoryIcon
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_CategoryIcon", resourceCulture);
            }
        }

        public static string IDS_FormField_CategoryName
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_CategoryName", resourceCulture);
            }
        }

        public static string IDS_FormField_MetaDesc_Help
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_MetaDesc_Help", resourceCulture);
            }
        }

        public static string IDS_FormField_MetaKeywords_Help
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_MetaKeywords_Help", resourceCulture);
            }
        }

        public static string IDS_FormField_PageDesc
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_PageDesc", resourceCulture);
            }
        }

        public static string IDS_FormField_PagekeyWords
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_PagekeyWords", resourceCulture);
            }
        }

        public static string IDS_FormField_ProductTemplet
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_ProductTemplet", resourceCulture);
            }
        }

        public static string IDS_FormField_ProductTempletHelp
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_ProductTempletHelp", resourceCulture);
            }
        }

        public static string IDS_FormField_RewriteName
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_RewriteName", resourceCulture);
            }
        }

        public static string IDS_FormField_RewriteNameHelp
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_RewriteNameHelp", resourceCulture);
            }
        }

        public static string IDS_FormField_ViewAttribute
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_ViewAttribute", resourceCulture);
            }
        }

        public static string IDS_FormField_ViewCustomerLookupList
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_ViewCustomerLookupList", resourceCulture);
            }
        }

        public static string IDS_FromField_litAddTopCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_litAddTopCategory", resourceCulture);
            }
        }

        public static string IDS_FromField_litUpdateTopCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_litUpdateTopCategory", resourceCulture);
            }
        }

        public static string IDS_Header_Id
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Id", resourceCulture);
            }
        }

        public static string IDS_Header_Name
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Name", resourceCulture);
            }
        }

        public static string IDS_Header_ProductTemplet
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_ProductTemplet", resourceCulture);
            }
        }

        public static string IDS_Header_RewriteName
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_RewriteName", resourceCulture);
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
