namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ManageOrderTemporary {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ManageOrderTemporary() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ManageOrderTemporary", typeof(ManageOrderTemporary).Assembly);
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
        
        public static string IDS_Button_Refer {
            get {
                return ResourceManager.GetString("IDS_Button_Refer", resourceCulture);
            }
        }
        
        public static string IDS_Button_Search {
            get {
                return ResourceManager.GetString("IDS_Button_Search", resourceCulture);
            }
        }
        
        public static string IDS_Button_WailSendGoods {
            get {
                return ResourceManager.GetString("IDS_Button_WailSendGoods", resourceCulture);
            }
        }
        
        public static string IDS_Button_WaitBuyerPay {
            get {
                return ResourceManager.GetString("IDS_Button_WaitBuyerPay", resourceCulture);
            }
        }
        
        public static string IDS_Button_WaitConfirmOrder {
            get {
                return ResourceManager.GetString("IDS_Button_WaitConfirmOrder", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_NoChoise {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NoChoise", resourceCulture);
            }
        }
        
        public static string IDS_FormField_BuyerRefund {
            get {
                return ResourceManager.GetString("IDS_FormField_BuyerRefund", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CloseOrder {
            get {
                return ResourceManager.GetString("IDS_FormField_CloseOrder", resourceCulture);
            }
        }
        
        public static string IDS_FormField_DeleteOrder {
            get {
                return ResourceManager.GetString("IDS_FormField_DeleteOrder", resourceCulture);
            }
        }
        
        public static string IDS_FormField_EditOrder {
            get {
                return ResourceManager.GetString("IDS_FormField_EditOrder", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SearchOrder {
            get {
                return ResourceManager.GetString("IDS_FormField_SearchOrder", resourceCulture);
            }
        }
        
        public static string IDS_grdAmount {
            get {
                return ResourceManager.GetString("IDS_grdAmount", resourceCulture);
            }
        }
        
        public static string IDS_grdOrderId {
            get {
                return ResourceManager.GetString("IDS_grdOrderId", resourceCulture);
            }
        }
        
        public static string IDS_grdUserName {
            get {
                return ResourceManager.GetString("IDS_grdUserName", resourceCulture);
            }
        }
        
        public static string IDS_Header_OrderDate {
            get {
                return ResourceManager.GetString("IDS_Header_OrderDate", resourceCulture);
            }
        }
        
        public static string IDS_Label_EndDate {
            get {
                return ResourceManager.GetString("IDS_Label_EndDate", resourceCulture);
            }
        }
        
        public static string IDS_Label_Order {
            get {
                return ResourceManager.GetString("IDS_Label_Order", resourceCulture);
            }
        }
        
        public static string IDS_Label_OrderId {
            get {
                return ResourceManager.GetString("IDS_Label_OrderId", resourceCulture);
            }
        }
        
        public static string IDS_Label_PageSize {
            get {
                return ResourceManager.GetString("IDS_Label_PageSize", resourceCulture);
            }
        }
        
        public static string IDS_Label_StartDate {
            get {
                return ResourceManager.GetString("IDS_Label_StartDate", resourceCulture);
            }
        }
        
        public static string IDS_Label_UserName {
            get {
                return ResourceManager.GetString("IDS_Label_UserName", resourceCulture);
            }
        }
        
        public static string IDS_Literal_SearchTitle {
            get {
                return ResourceManager.GetString("IDS_Literal_SearchTitle", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Error {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success", resourceCulture);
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
