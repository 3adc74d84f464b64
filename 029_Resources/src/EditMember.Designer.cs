namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class EditMember {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal EditMember() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.EditMember", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string IDS_DataField_CellPhone {
            get {
                return ResourceManager.GetString("IDS_DataField_CellPhone", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_Regions {
            get {
                return ResourceManager.GetString("IDS_DataField_Regions", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_TelPhone {
            get {
                return ResourceManager.GetString("IDS_DataField_TelPhone", resourceCulture);
            }
        }
        
        internal static string IDS_Edit_Manager_Profile_Error {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_Profile_Error", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_DuplicateEmailAddress {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DuplicateEmailAddress", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_Eidt_Account_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Eidt_Account_Error", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_Eidt_Contact_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Eidt_Contact_Error", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_Eidt_Password_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Eidt_Password_Error", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_Eidt_Profile_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Eidt_Profile_Error", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_Eidt_TryPassword_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Eidt_TryPassword_Error", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_OldTranPassword {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_OldTranPassword", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_PasswordCompare {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_PasswordCompare", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_TranPassword {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_TranPassword", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_UnKownError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKownError", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Address {
            get {
                return ResourceManager.GetString("IDS_FormField_Address", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_lblMemberRank {
            get {
                return ResourceManager.GetString("IDS_FromField_lblMemberRank", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_lblQQ {
            get {
                return ResourceManager.GetString("IDS_FromField_lblQQ", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Address {
            get {
                return ResourceManager.GetString("IDS_Message_Address", resourceCulture);
            }
        }
        
        internal static string IDS_Message_CellPhone {
            get {
                return ResourceManager.GetString("IDS_Message_CellPhone", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Eidt_Account_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Eidt_Account_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Eidt_Contact_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Eidt_Contact_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Eidt_Current_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Eidt_Current_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Eidt_Password_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Eidt_Password_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Eidt_Profile_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Eidt_Profile_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Eidt_TryPassword_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Eidt_TryPassword_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_MSN {
            get {
                return ResourceManager.GetString("IDS_Message_MSN", resourceCulture);
            }
        }
        
        internal static string IDS_Message_QQ {
            get {
                return ResourceManager.GetString("IDS_Message_QQ", resourceCulture);
            }
        }
        
        internal static string IDS_Message_TelPhone {
            get {
                return ResourceManager.GetString("IDS_Message_TelPhone", resourceCulture);
            }
        }
        
        internal static string IDS_Message_TryPassword_Close {
            get {
                return ResourceManager.GetString("IDS_Message_TryPassword_Close", resourceCulture);
            }
        }
        
        internal static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        
        internal static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
        
        internal static string IDS_UserIsNotMember {
            get {
                return ResourceManager.GetString("IDS_UserIsNotMember", resourceCulture);
            }
        }
    }
}
