namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SetCategoriesThemes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SetCategoriesThemes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.SetCategoriesThemes", typeof(SetCategoriesThemes).Assembly);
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
        
        public static string IDS_Button_Delete {
            get {
                return ResourceManager.GetString("IDS_Button_Delete", resourceCulture);
            }
        }
        
        public static string IDS_Button_Save {
            get {
                return ResourceManager.GetString("IDS_Button_Save", resourceCulture);
            }
        }
        
        public static string IDS_Button_SaveAll {
            get {
                return ResourceManager.GetString("IDS_Button_SaveAll", resourceCulture);
            }
        }
        
        public static string IDS_Button_Upload {
            get {
                return ResourceManager.GetString("IDS_Button_Upload", resourceCulture);
            }
        }
        
        public static string IDS_DataForm_DeleteTheme {
            get {
                return ResourceManager.GetString("IDS_DataForm_DeleteTheme", resourceCulture);
            }
        }
        
        public static string IDS_DataForm_Theme {
            get {
                return ResourceManager.GetString("IDS_DataForm_Theme", resourceCulture);
            }
        }
        
        public static string IDS_Header_Name {
            get {
                return ResourceManager.GetString("IDS_Header_Name", resourceCulture);
            }
        }
        
        public static string IDS_Header_Opertion {
            get {
                return ResourceManager.GetString("IDS_Header_Opertion", resourceCulture);
            }
        }
        
        public static string IDS_Header_Theme {
            get {
                return ResourceManager.GetString("IDS_Header_Theme", resourceCulture);
            }
        }
        
        public static string IDS_Lable_UpFTP {
            get {
                return ResourceManager.GetString("IDS_Lable_UpFTP", resourceCulture);
            }
        }
        
        public static string IDS_Massage_DeleteSuccess {
            get {
                return ResourceManager.GetString("IDS_Massage_DeleteSuccess", resourceCulture);
            }
        }
        
        public static string IDS_Massage_NoDelete {
            get {
                return ResourceManager.GetString("IDS_Massage_NoDelete", resourceCulture);
            }
        }
        
        public static string IDS_Massage_NoFile {
            get {
                return ResourceManager.GetString("IDS_Massage_NoFile", resourceCulture);
            }
        }
        
        public static string IDS_Massage_NoFileDelete {
            get {
                return ResourceManager.GetString("IDS_Massage_NoFileDelete", resourceCulture);
            }
        }
        
        public static string IDS_Massage_NotHtml {
            get {
                return ResourceManager.GetString("IDS_Massage_NotHtml", resourceCulture);
            }
        }
        
        public static string IDS_Massage_Success {
            get {
                return ResourceManager.GetString("IDS_Massage_Success", resourceCulture);
            }
        }
        
        public static string IDS_Massage_UploadSuccess {
            get {
                return ResourceManager.GetString("IDS_Massage_UploadSuccess", resourceCulture);
            }
        }
        
        public static string IDS_Massage_UseDelete {
            get {
                return ResourceManager.GetString("IDS_Massage_UseDelete", resourceCulture);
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
