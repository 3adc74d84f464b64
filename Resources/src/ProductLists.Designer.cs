namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ProductLists {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProductLists() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ProductLists", typeof(ProductLists).Assembly);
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
        
        public static string IDS_ErrorMessage_DuplicateListName {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DuplicateListName", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_UnKownError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKownError", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblAddList {
            get {
                return ResourceManager.GetString("IDS_FormField_lblAddList", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblCategory {
            get {
                return ResourceManager.GetString("IDS_FormField_lblCategory", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblListName {
            get {
                return ResourceManager.GetString("IDS_FormField_lblListName", resourceCulture);
            }
        }
        
        public static string IDS_Header_Categories {
            get {
                return ResourceManager.GetString("IDS_Header_Categories", resourceCulture);
            }
        }
        
        public static string IDS_Header_ListID {
            get {
                return ResourceManager.GetString("IDS_Header_ListID", resourceCulture);
            }
        }
        
        public static string IDS_Header_ListItem {
            get {
                return ResourceManager.GetString("IDS_Header_ListItem", resourceCulture);
            }
        }
        
        public static string IDS_Header_ListName {
            get {
                return ResourceManager.GetString("IDS_Header_ListName", resourceCulture);
            }
        }
        
        public static string IDS_Header_Tags {
            get {
                return ResourceManager.GetString("IDS_Header_Tags", resourceCulture);
            }
        }
        
        public static string IDS_Message_Create_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Create_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_No_Check {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_No_Check", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Number {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Number", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_lblCategory_Help {
            get {
                return ResourceManager.GetString("IDS_Message_lblCategory_Help", resourceCulture);
            }
        }
        
        public static string IDS_Message_ListName {
            get {
                return ResourceManager.GetString("IDS_Message_ListName", resourceCulture);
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
