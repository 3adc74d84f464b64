namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class EditManager {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EditManager() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.EditManager", typeof(EditManager).Assembly);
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
        
        public static string IDS_Button_EditAccount {
            get {
                return ResourceManager.GetString("IDS_Button_EditAccount", resourceCulture);
            }
        }
        
        public static string IDS_Button_EditContact {
            get {
                return ResourceManager.GetString("IDS_Button_EditContact", resourceCulture);
            }
        }
        
        public static string IDS_Button_EditPassword {
            get {
                return ResourceManager.GetString("IDS_Button_EditPassword", resourceCulture);
            }
        }
        
        public static string IDS_Button_EditProfile {
            get {
                return ResourceManager.GetString("IDS_Button_EditProfile", resourceCulture);
            }
        }
        
        public static string IDS_Button_Save {
            get {
                return ResourceManager.GetString("IDS_Button_Save", resourceCulture);
            }
        }
        
        public static string IDS_Button_Update {
            get {
                return ResourceManager.GetString("IDS_Button_Update", resourceCulture);
            }
        }
        
        public static string IDS_Edit_Manager_Account_Error {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_Account_Error", resourceCulture);
            }
        }
        
        public static string IDS_Edit_Manager_Account_Success {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_Account_Success", resourceCulture);
            }
        }
        
        public static string IDS_Edit_Manager_Current_Error {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_Current_Error", resourceCulture);
            }
        }
        
        public static string IDS_Edit_Manager_Current_Success {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_Current_Success", resourceCulture);
            }
        }
        
        public static string IDS_Edit_Manager_Password_Error {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_Password_Error", resourceCulture);
            }
        }
        
        public static string IDS_Edit_Manager_Password_Success {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_Password_Success", resourceCulture);
            }
        }
        
        public static string IDS_Edit_Manager_Profile_Error {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_Profile_Error", resourceCulture);
            }
        }
        
        public static string IDS_Edit_Manager_Profile_Success {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_Profile_Success", resourceCulture);
            }
        }
        
        public static string IDS_Edit_Manager_tryPassWord_Close {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_tryPassWord_Close", resourceCulture);
            }
        }
        
        public static string IDS_Edit_Manager_tryPassword_Error {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_tryPassword_Error", resourceCulture);
            }
        }
        
        public static string IDS_Edit_Manager_tryPassword_Success {
            get {
                return ResourceManager.GetString("IDS_Edit_Manager_tryPassword_Success", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DuplicateEmailAddress {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DuplicateEmailAddress", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_UpdatePassword_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UpdatePassword_Error", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblAccountbalances {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAccountbalances", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblAccountStatus {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAccountStatus", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblBirthday {
            get {
                return ResourceManager.GetString("IDS_FromField_lblBirthday", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblCompanyName {
            get {
                return ResourceManager.GetString("IDS_FromField_lblCompanyName", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblCurrency {
            get {
                return ResourceManager.GetString("IDS_FromField_lblCurrency", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblDateFormat {
            get {
                return ResourceManager.GetString("IDS_FromField_lblDateFormat", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblEnableHtmlEmail {
            get {
                return ResourceManager.GetString("IDS_FromField_lblEnableHtmlEmail", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblEnableMail {
            get {
                return ResourceManager.GetString("IDS_FromField_lblEnableMail", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblEnablePassWordTrading {
            get {
                return ResourceManager.GetString("IDS_FromField_lblEnablePassWordTrading", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblFontSize {
            get {
                return ResourceManager.GetString("IDS_FromField_lblFontSize", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblHobbies {
            get {
                return ResourceManager.GetString("IDS_FromField_lblHobbies", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblIDcardNum {
            get {
                return ResourceManager.GetString("IDS_FromField_lblIDcardNum", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblIdentification {
            get {
                return ResourceManager.GetString("IDS_FromField_lblIdentification", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblLanguage {
            get {
                return ResourceManager.GetString("IDS_FromField_lblLanguage", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblLastLoginTime {
            get {
                return ResourceManager.GetString("IDS_FromField_lblLastLoginTime", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblLastvisitTime {
            get {
                return ResourceManager.GetString("IDS_FromField_lblLastvisitTime", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblLoginName {
            get {
                return ResourceManager.GetString("IDS_FromField_lblLoginName", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblMandatoryLogin {
            get {
                return ResourceManager.GetString("IDS_FromField_lblMandatoryLogin", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblNewPassWord {
            get {
                return ResourceManager.GetString("IDS_FromField_lblNewPassWord", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblOldPassWord {
            get {
                return ResourceManager.GetString("IDS_FromField_lblOldPassWord", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblPassWordCompare {
            get {
                return ResourceManager.GetString("IDS_FromField_lblPassWordCompare", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblPhoneNum {
            get {
                return ResourceManager.GetString("IDS_FromField_lblPhoneNum", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblPreferredCulture {
            get {
                return ResourceManager.GetString("IDS_FromField_lblPreferredCulture", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblPrivateEmail {
            get {
                return ResourceManager.GetString("IDS_FromField_lblPrivateEmail", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblPublicEmail {
            get {
                return ResourceManager.GetString("IDS_FromField_lblPublicEmail", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblRealName {
            get {
                return ResourceManager.GetString("IDS_FromField_lblRealName", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblRegsTime {
            get {
                return ResourceManager.GetString("IDS_FromField_lblRegsTime", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblReturn {
            get {
                return ResourceManager.GetString("IDS_FromField_lblReturn", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblSex {
            get {
                return ResourceManager.GetString("IDS_FromField_lblSex", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblTelephone {
            get {
                return ResourceManager.GetString("IDS_FromField_lblTelephone", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblTheme {
            get {
                return ResourceManager.GetString("IDS_FromField_lblTheme", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblTimezone {
            get {
                return ResourceManager.GetString("IDS_FromField_lblTimezone", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblUpdatePassword {
            get {
                return ResourceManager.GetString("IDS_FromField_lblUpdatePassword", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblUpdateTranPassword {
            get {
                return ResourceManager.GetString("IDS_FromField_lblUpdateTranPassword", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblUserLocation {
            get {
                return ResourceManager.GetString("IDS_FromField_lblUserLocation", resourceCulture);
            }
        }
        
        public static string IDS_Message_CompanyName_Description {
            get {
                return ResourceManager.GetString("IDS_Message_CompanyName_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_Email_Description {
            get {
                return ResourceManager.GetString("IDS_Message_Email_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_MandatoryLogin {
            get {
                return ResourceManager.GetString("IDS_Message_MandatoryLogin", resourceCulture);
            }
        }
        
        public static string IDS_Message_Password_Description {
            get {
                return ResourceManager.GetString("IDS_Message_Password_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_Password_OkMessage {
            get {
                return ResourceManager.GetString("IDS_Message_Password_OkMessage", resourceCulture);
            }
        }
        
        public static string IDS_Message_PasswordAgain_Description {
            get {
                return ResourceManager.GetString("IDS_Message_PasswordAgain_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_PasswordAgain_ErrorMessage {
            get {
                return ResourceManager.GetString("IDS_Message_PasswordAgain_ErrorMessage", resourceCulture);
            }
        }
        
        public static string IDS_Message_RealName_Desciption {
            get {
                return ResourceManager.GetString("IDS_Message_RealName_Desciption", resourceCulture);
            }
        }
        
        public static string IDS_Message_TranPassword_Description {
            get {
                return ResourceManager.GetString("IDS_Message_TranPassword_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_TranPassword_OkMessage {
            get {
                return ResourceManager.GetString("IDS_Message_TranPassword_OkMessage", resourceCulture);
            }
        }
        
        public static string IDS_Message_TranPasswordAgain_Description {
            get {
                return ResourceManager.GetString("IDS_Message_TranPasswordAgain_Description", resourceCulture);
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
        
        public static string IDS_tabpanelContact {
            get {
                return ResourceManager.GetString("IDS_tabpanelContact", resourceCulture);
            }
        }
        
        public static string IDS_tabPanelSecurity {
            get {
                return ResourceManager.GetString("IDS_tabPanelSecurity", resourceCulture);
            }
        }
        
        public static string IDS_talpanelAccountManageMent {
            get {
                return ResourceManager.GetString("IDS_talpanelAccountManageMent", resourceCulture);
            }
        }
        
        public static string IDS_talpanelprofile {
            get {
                return ResourceManager.GetString("IDS_talpanelprofile", resourceCulture);
            }
        }
        
        public static string IDS_themeList_NullToDisplay {
            get {
                return ResourceManager.GetString("IDS_themeList_NullToDisplay", resourceCulture);
            }
        }
        
        public static string IDS_UpDateManager_Contact_Error {
            get {
                return ResourceManager.GetString("IDS_UpDateManager_Contact_Error", resourceCulture);
            }
        }
        
        public static string IDS_UpDateManager_Contact_Success {
            get {
                return ResourceManager.GetString("IDS_UpDateManager_Contact_Success", resourceCulture);
            }
        }
        
        public static string IDS_UserIsNotAdministrator {
            get {
                return ResourceManager.GetString("IDS_UserIsNotAdministrator", resourceCulture);
            }
        }
    }
}
