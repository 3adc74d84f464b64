namespace Resources {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    public class OverdueCoupons {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal OverdueCoupons() {
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.OverdueCoupons", typeof(OverdueCoupons).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string IDS_Button_AddEngagedCouponts {
            get {
                return ResourceManager.GetString("IDS_Button_AddEngagedCouponts", resourceCulture);
            }
        }
        
        public static string IDS_Delete_Message {
            get {
                return ResourceManager.GetString("IDS_Delete_Message", resourceCulture);
            }
        }
        
        public static string IDS_Header_Active {
            get {
                return ResourceManager.GetString("IDS_Header_Active", resourceCulture);
            }
        }
        
        public static string IDS_Header_Amount {
            get {
                return ResourceManager.GetString("IDS_Header_Amount", resourceCulture);
            }
        }
        
        public static string IDS_Header_ClosingTime {
            get {
                return ResourceManager.GetString("IDS_Header_ClosingTime", resourceCulture);
            }
        }
        
        public static string IDS_Header_CouponName {
            get {
                return ResourceManager.GetString("IDS_Header_CouponName", resourceCulture);
            }
        }
        
        public static string IDS_Header_Description {
            get {
                return ResourceManager.GetString("IDS_Header_Description", resourceCulture);
            }
        }
        
        public static string IDS_Header_DiscountValue {
            get {
                return ResourceManager.GetString("IDS_Header_DiscountValue", resourceCulture);
            }
        }
        
        public static string IDS_Header_Send {
            get {
                return ResourceManager.GetString("IDS_Header_Send", resourceCulture);
            }
        }
        
        public static string IDS_Header_StartTime {
            get {
                return ResourceManager.GetString("IDS_Header_StartTime", resourceCulture);
            }
        }
        
        public static string IDS_Header_UserCount {
            get {
                return ResourceManager.GetString("IDS_Header_UserCount", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeleteCoupons {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteCoupons", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeleteCoupons_Success {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteCoupons_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeleteCoupons_Wrong {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteCoupons_Wrong", resourceCulture);
            }
        }
        
        public static string IDS_Message_UnCheck {
            get {
                return ResourceManager.GetString("IDS_Message_UnCheck", resourceCulture);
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
