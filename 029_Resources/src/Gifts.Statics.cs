namespace Resources {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    internal class Gifts {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal Gifts() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Resources.Gifts", System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string IDS_Button_AddCard {
            get {
                return ResourceManager.GetString("IDS_Button_AddCard", resourceCulture);
            }
        }
        
        internal static string IDS_Button_ManageCard {
            get {
                return ResourceManager.GetString("IDS_Button_ManageCard", resourceCulture);
            }
        }
        
        internal static string IDS_Button_Set {
            get {
                return ResourceManager.GetString("IDS_Button_Set", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_GiftName_Exitis {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_GiftName_Exitis", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_No_Check {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_No_Check", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_UnkownError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnkownError", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_lblAddGift {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAddGift", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Eanble {
            get {
                return ResourceManager.GetString("IDS_Header_Eanble", resourceCulture);
            }
        }
        
        internal static string IDS_Header_GiftName {
            get {
                return ResourceManager.GetString("IDS_Header_GiftName", resourceCulture);
            }
        }
        
        internal static string IDS_Header_SKU {
            get {
                return ResourceManager.GetString("IDS_Header_SKU", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Stock {
            get {
                return ResourceManager.GetString("IDS_Header_Stock", resourceCulture);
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
