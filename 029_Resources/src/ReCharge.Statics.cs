namespace Resources {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    internal class ReCharge {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal ReCharge() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Resources.ReCharge", System.Reflection.Assembly.Load("App_GlobalResources"));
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

        internal static string IDS_Button_Back {
            get {
                return ResourceManager.GetString("IDS_Button_Back", resourceCulture);
            }
        }
        
        internal static string IDS_Button_ReCharge {
            get {
                return ResourceManager.GetString("IDS_Button_ReCharge", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Recharge {
            get {
                return ResourceManager.GetString("IDS_FormField_Recharge", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Remark {
            get {
                return ResourceManager.GetString("IDS_FormField_Remark", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_UserName {
            get {
                return ResourceManager.GetString("IDS_FormField_UserName", resourceCulture);
            }
        }
        
        internal static string IDS_Literal_ReCharge {
            get {
                return ResourceManager.GetString("IDS_Literal_ReCharge", resourceCulture);
            }
        }
        
        internal static string IDS_Message_AddBalance_Success {
            get {
                return ResourceManager.GetString("IDS_Message_AddBalance_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_ReCharge {
            get {
                return ResourceManager.GetString("IDS_Message_ReCharge", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Remark {
            get {
                return ResourceManager.GetString("IDS_Message_Remark", resourceCulture);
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
