namespace Resources
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    public class Censorships
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Censorships()
        {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Resources.Censorships", typeof(Censorships).Assembly);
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

        public static string IDS_Button_AddCensorship
        {
            get
            {
                return ResourceManager.GetString("IDS_Button_AddCensorship", resourceCulture);
            }
        }

        public static string IDS_Description_Replacement
        {
            get
            {
                return ResourceManager.GetString("IDS_Description_Replacement", resourceCulture);
            }
        }

        public static string IDS_Description_Word
        {
            get
            {
                return ResourceManager.GetString("IDS_Description_Word", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_No_Check
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_No_Check", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Replacement_NotNuLL
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_Replacement_NotNuLL", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Replacement_StringLength
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_Replacement_StringLength", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_ReplacementAndWord_NotEqual
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_ReplacementAndWord_NotEqual", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Word_NotNuLL
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_Word_NotNuLL", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Word_StringLength
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_Word_StringLength", resourceCulture);
            }
        }

        public static string IDS_FocusMessage_Replacement
        {
            get
            {
                return ResourceManager.GetString("IDS_FocusMessage_Replacement", resourceCulture);
            }
        }

        public static string IDS_FocusMessage_Word
        {
            get
            {
                return ResourceManager.GetString("IDS_FocusMessage_Word", resourceCulture);
            }
        }

        public static string IDS_FormField_AddReplacement
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_AddReplacement", resourceCulture);
            }
        }

        public static string IDS_FormField_AddWord
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_AddWord", resourceCulture);
            }
        }

        public static string IDS_FormField_CancelCensorship
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_CancelCensorship", resourceCulture);
            }
        }

        public static string IDS_FormField_DeleteCensorship
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_DeleteCensorship", resourceCulture);
            }
        }

        public static string IDS_FormField_EditCensorship
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_EditCensorship", resourceCulture);
            }
        }

        public static string IDS_FormField_UpdateCensorship
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_UpdateCensorship", resourceCulture);
            }
        }

        public static string IDS_Header_Options
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Options", resourceCulture);
            }
        }

        public static string IDS_Header_Replacement
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Replacement", resourceCulture);
            }
        }

        public static string IDS_Header_Word
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Word", resourceCulture);
            }
        }

        public static string IDS_Literal_AddCensorship
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_AddCensorship", resourceCulture);
            }
        }

        public static string IDS_Message_AddCensorship_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_AddCensorship_Success", resourceCulture);
            }
        }

        public static string IDS_Message_DeleteCensorship_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_DeleteCensorship_Success", resourceCulture);
            }
        }

        public static string IDS_Message_DeleteCheck_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_DeleteCheck_Success", resourceCulture);
            }
        }

        public static string IDS_Message_EditCensorship_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_EditCensorship_Success", resourceCulture);
            }
        }

        public static string IDS_NullMessage_Replacement
        {
            get
            {
                return ResourceManager.GetString("IDS_NullMessage_Replacement", resourceCulture);
            }
        }

        public static string IDS_NullMessage_Word
        {
            get
            {
                return ResourceManager.GetString("IDS_NullMessage_Word", resourceCulture);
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
