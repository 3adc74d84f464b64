namespace Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UpdatePassword {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UpdatePassword() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.UpdatePassword", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string IDS_Button_Clear {
            get {
                return ResourceManager.GetString("IDS_Button_Clear", resourceCulture);
            }
        }
        
        internal static string IDS_Button_OK {
            get {
                return ResourceManager.GetString("IDS_Button_OK", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_Answer {
            get {
                return ResourceManager.GetString("IDS_DataField_Answer", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_Email {
            get {
                return ResourceManager.GetString("IDS_DataField_Email", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_NewPassword {
            get {
                return ResourceManager.GetString("IDS_DataField_NewPassword", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_NewPassword2 {
            get {
                return ResourceManager.GetString("IDS_DataField_NewPassword2", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_NewTraPassword {
            get {
                return ResourceManager.GetString("IDS_DataField_NewTraPassword", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_NewTraPassword2 {
            get {
                return ResourceManager.GetString("IDS_DataField_NewTraPassword2", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_OldAnswer {
            get {
                return ResourceManager.GetString("IDS_DataField_OldAnswer", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_OldPassword {
            get {
                return ResourceManager.GetString("IDS_DataField_OldPassword", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_OldQuestion {
            get {
                return ResourceManager.GetString("IDS_DataField_OldQuestion", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_OldTraPassword {
            get {
                return ResourceManager.GetString("IDS_DataField_OldTraPassword", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_Question {
            get {
                return ResourceManager.GetString("IDS_DataField_Question", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_SafeEmail {
            get {
                return ResourceManager.GetString("IDS_DataField_SafeEmail", resourceCulture);
            }
        }
        
        internal static string IDS_Edit_Member_Password_Error {
            get {
                return ResourceManager.GetString("IDS_Edit_Member_Password_Error", resourceCulture);
            }
        }
        
        internal static string IDS_Edit_Member_Password_LockedOut {
            get {
                return ResourceManager.GetString("IDS_Edit_Member_Password_LockedOut", resourceCulture);
            }
        }
        
        internal static string IDS_Edit_Member_Password_Success {
            get {
                return ResourceManager.GetString("IDS_Edit_Member_Password_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Edit_Member_PasswordAnswer_Error {
            get {
                return ResourceManager.GetString("IDS_Edit_Member_PasswordAnswer_Error", resourceCulture);
            }
        }
        
        internal static string IDS_Edit_Member_PasswordAnswer_Success {
            get {
                return ResourceManager.GetString("IDS_Edit_Member_PasswordAnswer_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Edit_Member_PasswordQuestion_Error {
            get {
                return ResourceManager.GetString("IDS_Edit_Member_PasswordQuestion_Error", resourceCulture);
            }
        }
        
        internal static string IDS_Edit_Member_tryPassword_Close {
            get {
                return ResourceManager.GetString("IDS_Edit_Member_tryPassword_Close", resourceCulture);
            }
        }
        
        internal static string IDS_Edit_Member_tryPassword_Error {
            get {
                return ResourceManager.GetString("IDS_Edit_Member_tryPassword_Error", resourceCulture);
            }
        }
        
        internal static string IDS_Edit_Member_tryPassword_Success {
            get {
                return ResourceManager.GetString("IDS_Edit_Member_tryPassword_Success", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_EmailError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_EmailError", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_EmailNull {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_EmailNull", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_PasswordCompareError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_PasswordCompareError", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_PasswordCompareNull {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_PasswordCompareNull", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_PasswordError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_PasswordError", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_PasswordNull {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_PasswordNull", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_TransactionPasswordCompareError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_TransactionPasswordCompareError", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_TransactionPasswordCompareNull {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_TransactionPasswordCompareNull", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_TransactionPasswordError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_TransactionPasswordError", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_TransactionPasswordNull {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_TransactionPasswordNull", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_lblEnablePassWordTrading {
            get {
                return ResourceManager.GetString("IDS_FromField_lblEnablePassWordTrading", resourceCulture);
            }
        }
        
        internal static string IDS_Label_Account {
            get {
                return ResourceManager.GetString("IDS_Label_Account", resourceCulture);
            }
        }
        
        internal static string IDS_Label_loginPassword {
            get {
                return ResourceManager.GetString("IDS_Label_loginPassword", resourceCulture);
            }
        }
        
        internal static string IDS_Label_PasswordPrompt {
            get {
                return ResourceManager.GetString("IDS_Label_PasswordPrompt", resourceCulture);
            }
        }
        
        internal static string IDS_Label_PasswordPrompt2 {
            get {
                return ResourceManager.GetString("IDS_Label_PasswordPrompt2", resourceCulture);
            }
        }
        
        internal static string IDS_Label_PasswordProtection {
            get {
                return ResourceManager.GetString("IDS_Label_PasswordProtection", resourceCulture);
            }
        }
        
        internal static string IDS_Label_PasswordProtectionPrompt {
            get {
                return ResourceManager.GetString("IDS_Label_PasswordProtectionPrompt", resourceCulture);
            }
        }
        
        internal static string IDS_Label_PasswordProtectionPrompt2 {
            get {
                return ResourceManager.GetString("IDS_Label_PasswordProtectionPrompt2", resourceCulture);
            }
        }
        
        internal static string IDS_Label_PasswordProtectionPrompt3 {
            get {
                return ResourceManager.GetString("IDS_Label_PasswordProtectionPrompt3", resourceCulture);
            }
        }
        
        internal static string IDS_Label_PasswordProtectionTags {
            get {
                return ResourceManager.GetString("IDS_Label_PasswordProtectionTags", resourceCulture);
            }
        }
        
        internal static string IDS_Label_Position {
            get {
                return ResourceManager.GetString("IDS_Label_Position", resourceCulture);
            }
        }
        
        internal static string IDS_Label_Prompt {
            get {
                return ResourceManager.GetString("IDS_Label_Prompt", resourceCulture);
            }
        }
        
        internal static string IDS_Label_TransactionPassword {
            get {
                return ResourceManager.GetString("IDS_Label_TransactionPassword", resourceCulture);
            }
        }
        
        internal static string IDS_Label_UpdatePassword {
            get {
                return ResourceManager.GetString("IDS_Label_UpdatePassword", resourceCulture);
            }
        }
        
        internal static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}
