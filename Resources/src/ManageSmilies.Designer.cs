namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class ManageSmilies {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ManageSmilies() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ManageSmilies", typeof(ManageSmilies).Assembly);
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
        
        public static string IDM_lblgrdSmiliesList {
            get {
                return ResourceManager.GetString("IDM_lblgrdSmiliesList", resourceCulture);
            }
        }
        
        public static string IDS_Button_Update {
            get {
                return ResourceManager.GetString("IDS_Button_Update", resourceCulture);
            }
        }
        
        public static string IDS_Delete_Message {
            get {
                return ResourceManager.GetString("IDS_Delete_Message", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Create_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Create_Error", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Delete_NoCheck {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Delete_NoCheck", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_SmiliesCode {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_SmiliesCode", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_SmiliesCodeInput {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_SmiliesCodeInput", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_SmiliesText {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_SmiliesText", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Update_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Update_Error", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_UploadImage {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UploadImage", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblAddSmilies {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAddSmilies", resourceCulture);
            }
        }

        public static string IDS_FromField_lblSmilierText
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_lblSmilierText", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblSmiliesUrl_Text {
            get {
                return ResourceManager.GetString("IDS_FromField_lblSmiliesUrl_Text", resourceCulture);
            }
        }
        
        public static string IDS_FromField_Text {
            get {
                return ResourceManager.GetString("IDS_FromField_Text", resourceCulture);
            }
        }
        
        public static string IDS_Header_Manager {
            get {
                return ResourceManager.GetString("IDS_Header_Manager", resourceCulture);
            }
        }
        
        public static string IDS_Header_SmiliersImage {
            get {
                return ResourceManager.GetString("IDS_Header_SmiliersImage", resourceCulture);
            }
        }
        
        public static string IDS_Header_SmiliersText {
            get {
                return ResourceManager.GetString("IDS_Header_SmiliersText", resourceCulture);
            }
        }
        
        public static string IDS_Header_SmiliesCode {
            get {
                return ResourceManager.GetString("IDS_Header_SmiliesCode", resourceCulture);
            }
        }
        
        public static string IDS_Header_SmiliesUrl {
            get {
                return ResourceManager.GetString("IDS_Header_SmiliesUrl", resourceCulture);
            }
        }

        public static string IDS_Message_Create_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_Create_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Success_Number {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success_Number", resourceCulture);
            }
        }

        public static string IDS_Message_SmiliesCode_Description
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_SmiliesCode_Description", resourceCulture);
            }
        }

        public static string IDS_Message_SmiliesText_Description
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_SmiliesText_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_Update_Success {
            get {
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
