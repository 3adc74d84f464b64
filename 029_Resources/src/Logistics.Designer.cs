namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Logistics {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Logistics() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Logistics", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        
        internal static string IDS_Button_Cancel {
            get {
                return ResourceManager.GetString("IDS_Button_Cancel", resourceCulture);
            }
        }
        
        internal static string IDS_Button_Create {
            get {
                return ResourceManager.GetString("IDS_Button_Create", resourceCulture);
            }
        }
        
        internal static string IDS_Button_Delete {
            get {
                return ResourceManager.GetString("IDS_Button_Delete", resourceCulture);
            }
        }
        
        internal static string IDS_Button_Edit {
            get {
                return ResourceManager.GetString("IDS_Button_Edit", resourceCulture);
            }
        }
        
        internal static string IDS_Button_Update {
            get {
                return ResourceManager.GetString("IDS_Button_Update", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_Delete_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Delete_Error", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_DuplicateName {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DuplicateName", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_Name_NotInput {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Name_NotInput", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_No_Check {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_No_Check", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_UnKonwError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKonwError", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_Gateway {
            get {
                return ResourceManager.GetString("IDS_FromField_Gateway", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_Name {
            get {
                return ResourceManager.GetString("IDS_FromField_Name", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Gateway {
            get {
                return ResourceManager.GetString("IDS_Header_Gateway", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Name {
            get {
                return ResourceManager.GetString("IDS_Header_Name", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Operating {
            get {
                return ResourceManager.GetString("IDS_Header_Operating", resourceCulture);
            }
        }
        
        internal static string IDS_Logistics_Update_Success {
            get {
                return ResourceManager.GetString("IDS_Logistics_Update_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Create_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Create_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Delete_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Delete_Success_Number {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success_Number", resourceCulture);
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
    }
}
