namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class EditCoupons {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EditCoupons() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.EditCoupons", typeof(EditCoupons).Assembly);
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
        
        public static string IDS_Message_DuplicateName {
            get {
                return ResourceManager.GetString("IDS_Message_DuplicateName", resourceCulture);
            }
        }
        
        public static string IDS_Message_EditCouponSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_EditCouponSuccess", resourceCulture);
            }
        }
        
        public static string IDS_Message_EndTime {
            get {
                return ResourceManager.GetString("IDS_Message_EndTime", resourceCulture);
            }
        }
        
        public static string IDS_Message_UnknowError {
            get {
                return ResourceManager.GetString("IDS_Message_UnknowError", resourceCulture);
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
        
        public static string IDS_ReturnCoupons {
            get {
                return ResourceManager.GetString("IDS_ReturnCoupons", resourceCulture);
            }
        }
    }
}
