namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class Attributes {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Attributes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Attributes", typeof(Attributes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string IDS_Button_Create
        {
            get
            {
                return ResourceManager.GetString("IDS_Button_Create", resourceCulture);
            }
        }

        public static string IDS_Button_Save
        {
            get
            {
                return ResourceManager.GetString("IDS_Button_Save", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_No_Check
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_No_Check", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_UnKnowError
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKnowError", resourceCulture);
            }
        }

        public static string IDS_FromField_EditItem
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_EditItem", resourceCulture);
            }
        }

        public static string IDS_FromField_lblAddAttribute
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblAddAttribute", resourceCulture);
            }
        }

        public static string IDS_FromField_lblAllowSearch
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblAllowSearch", resourceCulture);
            }
        }

        public static string IDS_FromField_lblEditAttribute
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblEditAttribute", resourceCulture);
            }
        }

        public static string IDS_FromField_lblName
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblName", resourceCulture);
            }
        }

        public static string IDS_FromField_lblProductTemplate
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblProductTemplate", resourceCulture);
            }
        }

        public static string IDS_FromField_lblReturn
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblReturn", resourceCulture);
            }
        }

        public static string IDS_FromField_lblValue
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblValue", resourceCulture);
            }
        }

        public static string IDS_FromField_lblValueHelp
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblValueHelp", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblValueHelp2
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblValueHelp2", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblValuesTitle
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblValuesTitle", resourceCulture);
            }
        }
        
        public static string IDS_Header_AllowSearch
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_AllowSearch", resourceCulture);
            }
        }

        public static string IDS_Header_CustomerHelp
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_CustomerHelp", resourceCulture);
            }
        }

        public static string IDS_Header_HelpCategoryDisplay
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_HelpCategoryDisplay", resourceCulture);
            }
        }

        public static string IDS_Header_Name
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Name", resourceCulture);
            }
        }

        public static string IDS_Lable_Type
        {
            get
            {
                return ResourceManager.GetString("IDS_Lable_Type", resourceCulture);
            }
        }

        public static string IDS_Lable_UserMode
        {
            get
            {
                return ResourceManager.GetString("IDS_Lable_UserMode", resourceCulture);
            }
        }
        
        public static string IDS_Message_Create_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_Create_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_Delete_Success", resourceCulture);
            }
        }

        public static string IDS_Message_Delete_Success_Number
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_Delete_Success_Number", resourceCulture);
            }
        }

        public static string IDS_Message_Name_Description
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_Name_Description", resourceCulture);
            }
        }

        public static string IDS_Message_Update_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_Update_Success", resourceCulture);
            }
        }
        
        public static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        
        public static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}
