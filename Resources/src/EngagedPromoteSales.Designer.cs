namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class EngagedPromoteSales {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EngagedPromoteSales() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.EngagedPromoteSales", typeof(EngagedPromoteSales).Assembly);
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
        
        public static string IDS_Delete_Message {
            get {
                return ResourceManager.GetString("IDS_Delete_Message", resourceCulture);
            }
        }
        
        public static string IDS_FormField_DeleteEngagedPromoteSal {
            get {
                return ResourceManager.GetString("IDS_FormField_DeleteEngagedPromoteSal", resourceCulture);
            }
        }
        
        public static string IDS_FormField_EditEngagedPromoteSales {
            get {
                return ResourceManager.GetString("IDS_FormField_EditEngagedPromoteSales", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblAdPromoteSales {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAdPromoteSales", resourceCulture);
            }
        }
        
        public static string IDS_Header_ClosingTime {
            get {
                return ResourceManager.GetString("IDS_Header_ClosingTime", resourceCulture);
            }
        }
        
        public static string IDS_Header_Description {
            get {
                return ResourceManager.GetString("IDS_Header_Description", resourceCulture);
            }
        }
        
        public static string IDS_Header_Enable {
            get {
                return ResourceManager.GetString("IDS_Header_Enable", resourceCulture);
            }
        }
        
        public static string IDS_Header_Options {
            get {
                return ResourceManager.GetString("IDS_Header_Options", resourceCulture);
            }
        }
        
        public static string IDS_Header_PromoteSalesName {
            get {
                return ResourceManager.GetString("IDS_Header_PromoteSalesName", resourceCulture);
            }
        }
        
        public static string IDS_Header_PromoteSalesType {
            get {
                return ResourceManager.GetString("IDS_Header_PromoteSalesType", resourceCulture);
            }
        }
        
        public static string IDS_Header_StartTime {
            get {
                return ResourceManager.GetString("IDS_Header_StartTime", resourceCulture);
            }
        }
        
        public static string IDS_LinkButton_AddEditGift {
            get {
                return ResourceManager.GetString("IDS_LinkButton_AddEditGift", resourceCulture);
            }
        }
        
        public static string IDS_LinkButton_PromoteSales_QuantityDiscountProduct {
            get {
                return ResourceManager.GetString("IDS_LinkButton_PromoteSales_QuantityDiscountProduct", resourceCulture);
            }
        }
        
        public static string IDS_LinkButton_PromoteSales_SendProduct {
            get {
                return ResourceManager.GetString("IDS_LinkButton_PromoteSales_SendProduct", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeletePromote {
            get {
                return ResourceManager.GetString("IDS_Message_DeletePromote", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeletePromote_Error {
            get {
                return ResourceManager.GetString("IDS_Message_DeletePromote_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeletePromote_Success {
            get {
                return ResourceManager.GetString("IDS_Message_DeletePromote_Success", resourceCulture);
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
