namespace Resources
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    public class ArticleView
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ArticleView()
        {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Resources.ArticleView", typeof(ArticleView).Assembly);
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

        public static string IDS_ErrorMessage_ArticleContent_NullValue
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_ArticleContent_NullValue", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_ArticleShortDesc_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_ArticleShortDesc_FormatError", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_ArticleTitle_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_ArticleTitle_FormatError", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_ArticleTitle_NullValue
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_ArticleTitle_NullValue", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Category
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_Category", resourceCulture);
            }
        }

        public static string IDS_FormField_ArticleCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_ArticleCategory", resourceCulture);
            }
        }

        public static string IDS_FormField_ArticleDesc
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_ArticleDesc", resourceCulture);
            }
        }

        public static string IDS_FormField_ArticleShortDesc
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_ArticleShortDesc", resourceCulture);
            }
        }

        public static string IDS_FormField_ArticleTitle
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_ArticleTitle", resourceCulture);
            }
        }

        public static string IDS_Label_BackArticleList
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_BackArticleList", resourceCulture);
            }
        }
    }
}
