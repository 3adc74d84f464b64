namespace Resources {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    internal class CouponView {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal CouponView() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Resources.CouponView", System.Reflection.Assembly.Load("App_GlobalResources"));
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
        
        internal static string IDM_help01 {
            get {
                return ResourceManager.GetString("IDM_help01", resourceCulture);
            }
        }
        
        internal static string IDM_help02 {
            get {
                return ResourceManager.GetString("IDM_help02", resourceCulture);
            }
        }
        
        internal static string IDM_help03 {
            get {
                return ResourceManager.GetString("IDM_help03", resourceCulture);
            }
        }
        
        internal static string IDM_help04 {
            get {
                return ResourceManager.GetString("IDM_help04", resourceCulture);
            }
        }
        
        internal static string IDM_help05 {
            get {
                return ResourceManager.GetString("IDM_help05", resourceCulture);
            }
        }
        
        internal static string IDM_help06 {
            get {
                return ResourceManager.GetString("IDM_help06", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_EndTime_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_EndTime_Error", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_StartTime_Error {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_StartTime_Error", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Amount {
            get {
                return ResourceManager.GetString("IDS_FormField_Amount", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_ClosingTime {
            get {
                return ResourceManager.GetString("IDS_FormField_ClosingTime", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_CouponName {
            get {
                return ResourceManager.GetString("IDS_FormField_CouponName", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Date {
            get {
                return ResourceManager.GetString("IDS_FormField_Date", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_DateTo {
            get {
                return ResourceManager.GetString("IDS_FormField_DateTo", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Day {
            get {
                return ResourceManager.GetString("IDS_FormField_Day", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Description {
            get {
                return ResourceManager.GetString("IDS_FormField_Description", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_DiscountValue {
            get {
                return ResourceManager.GetString("IDS_FormField_DiscountValue", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_EnabledTimes {
            get {
                return ResourceManager.GetString("IDS_FormField_EnabledTimes", resourceCulture);
            }
        }
        
        internal static string IDS_Message_AmountThenDiscountValue {
            get {
                return ResourceManager.GetString("IDS_Message_AmountThenDiscountValue", resourceCulture);
            }
        }
        
        internal static string IDS_Message_EnabledDay {
            get {
                return ResourceManager.GetString("IDS_Message_EnabledDay", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Invalid_Amount_Format {
            get {
                return ResourceManager.GetString("IDS_Message_Invalid_Amount_Format", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Invalid_CouponName_Null {
            get {
                return ResourceManager.GetString("IDS_Message_Invalid_CouponName_Null", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Invalid_DiscountValue_Format {
            get {
                return ResourceManager.GetString("IDS_Message_Invalid_DiscountValue_Format", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Invalid_DiscountValue_Null {
            get {
                return ResourceManager.GetString("IDS_Message_Invalid_DiscountValue_Null", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Invalid_EnabledTimes_Format {
            get {
                return ResourceManager.GetString("IDS_Message_Invalid_EnabledTimes_Format", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Invalid_EnabledTimes_Null {
            get {
                return ResourceManager.GetString("IDS_Message_Invalid_EnabledTimes_Null", resourceCulture);
            }
        }
    }
}
