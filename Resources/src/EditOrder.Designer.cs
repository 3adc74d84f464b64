namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class EditOrder {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EditOrder() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.EditOrder", typeof(EditOrder).Assembly);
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
        
        public static string IDS_Button_EditOrder {
            get {
                return ResourceManager.GetString("IDS_Button_EditOrder", resourceCulture);
            }
        }
        
        public static string IDS_DataField_AdjustedDiscount {
            get {
                return ResourceManager.GetString("IDS_DataField_AdjustedDiscount", resourceCulture);
            }
        }
        
        public static string IDS_DataField_AdjustedFreight {
            get {
                return ResourceManager.GetString("IDS_DataField_AdjustedFreight", resourceCulture);
            }
        }
        
        public static string IDS_DataField_AdjustedPayCharge {
            get {
                return ResourceManager.GetString("IDS_DataField_AdjustedPayCharge", resourceCulture);
            }
        }
        
        public static string IDS_DataField_OrderAmount {
            get {
                return ResourceManager.GetString("IDS_DataField_OrderAmount", resourceCulture);
            }
        }
        
        public static string IDS_DataField_ReturnOrders {
            get {
                return ResourceManager.GetString("IDS_DataField_ReturnOrders", resourceCulture);
            }
        }
        
        public static string IDS_help_AdjustedDiscount {
            get {
                return ResourceManager.GetString("IDS_help_AdjustedDiscount", resourceCulture);
            }
        }
        
        public static string IDS_help_AdjustedFreight {
            get {
                return ResourceManager.GetString("IDS_help_AdjustedFreight", resourceCulture);
            }
        }
        
        public static string IDS_help_AdjustedPayChargeTip {
            get {
                return ResourceManager.GetString("IDS_help_AdjustedPayChargeTip", resourceCulture);
            }
        }
        
        public static string IDS_Literal_EditOrderPrice {
            get {
                return ResourceManager.GetString("IDS_Literal_EditOrderPrice", resourceCulture);
            }
        }
        
        public static string IDS_Massage_EditOrder_AmountError {
            get {
                return ResourceManager.GetString("IDS_Massage_EditOrder_AmountError", resourceCulture);
            }
        }
        
        public static string IDS_Massage_EditOrder_Error {
            get {
                return ResourceManager.GetString("IDS_Massage_EditOrder_Error", resourceCulture);
            }
        }
        
        public static string IDS_Massage_EditOrder_Success {
            get {
                return ResourceManager.GetString("IDS_Massage_EditOrder_Success", resourceCulture);
            }
        }
        
        public static string IDS_Massage_OrderStatus_Error {
            get {
                return ResourceManager.GetString("IDS_Massage_OrderStatus_Error", resourceCulture);
            }
        }
    }
}
