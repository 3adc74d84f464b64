namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class PriceChange {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal PriceChange() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.PriceChange", typeof(PriceChange).Assembly);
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
        
        public static string IDS_Field_BackProductList {
            get {
                return ResourceManager.GetString("IDS_Field_BackProductList", resourceCulture);
            }
        }
        
        public static string IDS_Field_Category {
            get {
                return ResourceManager.GetString("IDS_Field_Category", resourceCulture);
            }
        }
        
        public static string IDS_Field_CostPrice {
            get {
                return ResourceManager.GetString("IDS_Field_CostPrice", resourceCulture);
            }
        }
        
        public static string IDS_Field_MarketPrice {
            get {
                return ResourceManager.GetString("IDS_Field_MarketPrice", resourceCulture);
            }
        }
        
        public static string IDS_Field_Remark {
            get {
                return ResourceManager.GetString("IDS_Field_Remark", resourceCulture);
            }
        }
        
        public static string IDS_Field_SalePrice {
            get {
                return ResourceManager.GetString("IDS_Field_SalePrice", resourceCulture);
            }
        }
        
        public static string IDS_Field_Set {
            get {
                return ResourceManager.GetString("IDS_Field_Set", resourceCulture);
            }
        }
        
        public static string IDS_Field_SetTitle {
            get {
                return ResourceManager.GetString("IDS_Field_SetTitle", resourceCulture);
            }
        }
        
        public static string IDS_FrontMessage_CostPrice {
            get {
                return ResourceManager.GetString("IDS_FrontMessage_CostPrice", resourceCulture);
            }
        }
        
        public static string IDS_FrontMessage_MarketPrice {
            get {
                return ResourceManager.GetString("IDS_FrontMessage_MarketPrice", resourceCulture);
            }
        }
        
        public static string IDS_FrontMessage_Price_Error {
            get {
                return ResourceManager.GetString("IDS_FrontMessage_Price_Error", resourceCulture);
            }
        }
        
        public static string IDS_FrontMessage_Price_Same {
            get {
                return ResourceManager.GetString("IDS_FrontMessage_Price_Same", resourceCulture);
            }
        }
        
        public static string IDS_FrontMessage_Remark {
            get {
                return ResourceManager.GetString("IDS_FrontMessage_Remark", resourceCulture);
            }
        }
        
        public static string IDS_FrontMessage_Remark_Error {
            get {
                return ResourceManager.GetString("IDS_FrontMessage_Remark_Error", resourceCulture);
            }
        }
        
        public static string IDS_FrontMessage_SalePrice {
            get {
                return ResourceManager.GetString("IDS_FrontMessage_SalePrice", resourceCulture);
            }
        }
        
        public static string IDS_ListField_Category {
            get {
                return ResourceManager.GetString("IDS_ListField_Category", resourceCulture);
            }
        }
        
        public static string IDS_ListField_CostPrice {
            get {
                return ResourceManager.GetString("IDS_ListField_CostPrice", resourceCulture);
            }
        }
        
        public static string IDS_ListField_MarketPrice {
            get {
                return ResourceManager.GetString("IDS_ListField_MarketPrice", resourceCulture);
            }
        }
        
        public static string IDS_ListField_OperateDate {
            get {
                return ResourceManager.GetString("IDS_ListField_OperateDate", resourceCulture);
            }
        }
        
        public static string IDS_ListField_Price {
            get {
                return ResourceManager.GetString("IDS_ListField_Price", resourceCulture);
            }
        }
        
        public static string IDS_ListField_RecordId {
            get {
                return ResourceManager.GetString("IDS_ListField_RecordId", resourceCulture);
            }
        }
        
        public static string IDS_ListField_Remark {
            get {
                return ResourceManager.GetString("IDS_ListField_Remark", resourceCulture);
            }
        }
        
        public static string IDS_ListField_SalePrice {
            get {
                return ResourceManager.GetString("IDS_ListField_SalePrice", resourceCulture);
            }
        }
        
        public static string IDS_ListField_UserName {
            get {
                return ResourceManager.GetString("IDS_ListField_UserName", resourceCulture);
            }
        }
        
        public static string IDS_Message_Set_Add_Error {
            get {
                return ResourceManager.GetString("IDS_Message_Set_Add_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_Set_Add_Error1 {
            get {
                return ResourceManager.GetString("IDS_Message_Set_Add_Error1", resourceCulture);
            }
        }
        
        public static string IDS_Message_Set_Add_Error2 {
            get {
                return ResourceManager.GetString("IDS_Message_Set_Add_Error2", resourceCulture);
            }
        }
        
        public static string IDS_Message_Set_Add_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Set_Add_Success", resourceCulture);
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
