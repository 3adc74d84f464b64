namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AddUserControl {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AddUserControl() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.AddUserControl", typeof(AddUserControl).Assembly);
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
        
        public static string IDS_ErrorMessage_Email_ErrorMessage {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Email_ErrorMessage", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Password_ErrorMessage {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Password_ErrorMessage", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_PasswordAgain_ErrorMessage {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_PasswordAgain_ErrorMessage", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_UserName_ErrorMessage {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UserName_ErrorMessage", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblEmail {
            get {
                return ResourceManager.GetString("IDS_FromField_lblEmail", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblPassword {
            get {
                return ResourceManager.GetString("IDS_FromField_lblPassword", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblPasswordAgain {
            get {
                return ResourceManager.GetString("IDS_FromField_lblPasswordAgain", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblUserName {
            get {
                return ResourceManager.GetString("IDS_FromField_lblUserName", resourceCulture);
            }
        }
        
        public static string IDS_Message_Email_Description {
            get {
                return ResourceManager.GetString("IDS_Message_Email_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_Email_FocusMessage {
            get {
                return ResourceManager.GetString("IDS_Message_Email_FocusMessage", resourceCulture);
            }
        }
        
        public static string IDS_Message_Email_OkMessage {
            get {
                return ResourceManager.GetString("IDS_Message_Email_OkMessage", resourceCulture);
            }
        }
        
        public static string IDS_Message_Password_Description {
            get {
                return ResourceManager.GetString("IDS_Message_Password_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_Password_FocusMessage {
            get {
                return ResourceManager.GetString("IDS_Message_Password_FocusMessage", resourceCulture);
            }
        }
        
        public static string IDS_Message_PasswordAgain_Description {
            get {
                return ResourceManager.GetString("IDS_Message_PasswordAgain_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_UserName_Description {
            get {
                return ResourceManager.GetString("IDS_Message_UserName_Description", resourceCulture);
            }
        }
        
        public static string IDS_Message_UserName_FocusMessage {
            get {
                return ResourceManager.GetString("IDS_Message_UserName_FocusMessage", resourceCulture);
            }
        }
    }
}
