namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OrderLookupItems {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OrderLookupItems() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.OrderLookupItems", typeof(OrderLookupItems).Assembly);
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
        
        public static string IDS_Button_Cancel {
            get {
                return ResourceManager.GetString("IDS_Button_Cancel", resourceCulture);
            }
        }
        
        public static string IDS_Button_Create {
            get {
                return ResourceManager.GetString("IDS_Button_Create", resourceCulture);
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
        
        public static string IDS_ErrorMessage_Delete_No_Check {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Delete_No_Check", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DuplicateName {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DuplicateName", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_LookupListNotFound {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_LookupListNotFound", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_UnKownError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKownError", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_UserInputTitle_NotIput {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UserInputTitle_NotIput", resourceCulture);
            }
        }
        
        public static string IDS_FromField_CalculateModeHelp {
            get {
                return ResourceManager.GetString("IDS_FromField_CalculateModeHelp", resourceCulture);
            }
        }
        
        public static string IDS_FromField_Edit {
            get {
                return ResourceManager.GetString("IDS_FromField_Edit", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblAdd {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAdd", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblAllowInputNothing {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAllowInputNothing", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblAppendMoney {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAppendMoney", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblCalculateMode {
            get {
                return ResourceManager.GetString("IDS_FromField_lblCalculateMode", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblIsUserInputRequired {
            get {
                return ResourceManager.GetString("IDS_FromField_lblIsUserInputRequired", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblItemName {
            get {
                return ResourceManager.GetString("IDS_FromField_lblItemName", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblradlUserInputHelp {
            get {
                return ResourceManager.GetString("IDS_FromField_lblradlUserInputHelp", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblRemark {
            get {
                return ResourceManager.GetString("IDS_FromField_lblRemark", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblReturn {
            get {
                return ResourceManager.GetString("IDS_FromField_lblReturn", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblUserInputTitle {
            get {
                return ResourceManager.GetString("IDS_FromField_lblUserInputTitle", resourceCulture);
            }
        }
        
        public static string IDS_FromField_LookupList {
            get {
                return ResourceManager.GetString("IDS_FromField_LookupList", resourceCulture);
            }
        }
        
        public static string IDS_Header_AppendMoeny {
            get {
                return ResourceManager.GetString("IDS_Header_AppendMoeny", resourceCulture);
            }
        }
        
        public static string IDS_Header_Name {
            get {
                return ResourceManager.GetString("IDS_Header_Name", resourceCulture);
            }
        }
        
        public static string IDS_Header_Remark {
            get {
                return ResourceManager.GetString("IDS_Header_Remark", resourceCulture);
            }
        }
        
        public static string IDS_Header_UserInputTitle {
            get {
                return ResourceManager.GetString("IDS_Header_UserInputTitle", resourceCulture);
            }
        }
        
        public static string IDS_Message_AppendMoney_Description {
            get {
                return ResourceManager.GetString("IDS_Message_AppendMoney_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_Create_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Create_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Number {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Number", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Succes {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Succes", resourceCulture);
            }
        }
        
        public static string IDS_Message_Name_Description {
            get {
                return ResourceManager.GetString("IDS_Message_Name_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_Remark_Description {
            get {
                return ResourceManager.GetString("IDS_Message_Remark_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_Update_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Update_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_UserInputTitle_Description {
            get {
                return ResourceManager.GetString("IDS_Message_UserInputTitle_Description", resourceCulture);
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
