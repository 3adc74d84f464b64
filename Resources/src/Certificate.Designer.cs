namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class Certificate {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Certificate() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Certificate", typeof(Certificate).Assembly);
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
        
        public static string IDS_Button_Backup {
            get {
                return ResourceManager.GetString("IDS_Button_Backup", resourceCulture);
            }
        }
        
        public static string IDS_Button_Upload {
            get {
                return ResourceManager.GetString("IDS_Button_Upload", resourceCulture);
            }
        }
        
        public static string IDS_Label_Backup {
            get {
                return ResourceManager.GetString("IDS_Label_Backup", resourceCulture);
            }
        }
        
        public static string IDS_Label_Upload {
            get {
                return ResourceManager.GetString("IDS_Label_Upload", resourceCulture);
            }
        }
        
        public static string IDS_Massage_Error {
            get {
                return ResourceManager.GetString("IDS_Massage_Error", resourceCulture);
            }
        }
        
        public static string IDS_Massage_FileError {
            get {
                return ResourceManager.GetString("IDS_Massage_FileError", resourceCulture);
            }
        }
        
        public static string IDS_Massage_NoCertificate {
            get {
                return ResourceManager.GetString("IDS_Massage_NoCertificate", resourceCulture);
            }
        }
        
        public static string IDS_Massage_NoChose {
            get {
                return ResourceManager.GetString("IDS_Massage_NoChose", resourceCulture);
            }
        }
        
        public static string IDS_Massage_Success {
            get {
                return ResourceManager.GetString("IDS_Massage_Success", resourceCulture);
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
