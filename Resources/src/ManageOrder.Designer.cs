namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ManageOrder {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ManageOrder() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ManageOrder", typeof(ManageOrder).Assembly);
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
        
        public static string IDS_Button_FinishedPackGoods {
            get {
                return ResourceManager.GetString("IDS_Button_FinishedPackGoods", resourceCulture);
            }
        }
        
        public static string IDS_Button_FinishedPackGoods_Error {
            get {
                return ResourceManager.GetString("IDS_Button_FinishedPackGoods_Error", resourceCulture);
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
        
        public static string IDS_Field_Admin {
            get {
                return ResourceManager.GetString("IDS_Field_Admin", resourceCulture);
            }
        }
        
        public static string IDS_Field_AdminRemark {
            get {
                return ResourceManager.GetString("IDS_Field_AdminRemark", resourceCulture);
            }
        }
        
        public static string IDS_Field_Agent {
            get {
                return ResourceManager.GetString("IDS_Field_Agent", resourceCulture);
            }
        }
        
        public static string IDS_Field_LastDate {
            get {
                return ResourceManager.GetString("IDS_Field_LastDate", resourceCulture);
            }
        }
        
        public static string IDS_Field_LeaveWord {
            get {
                return ResourceManager.GetString("IDS_Field_LeaveWord", resourceCulture);
            }
        }
        
        public static string IDS_Field_LeaveWordAdd {
            get {
                return ResourceManager.GetString("IDS_Field_LeaveWordAdd", resourceCulture);
            }
        }
        
        public static string IDS_Field_LeaveWordMsg1 {
            get {
                return ResourceManager.GetString("IDS_Field_LeaveWordMsg1", resourceCulture);
            }
        }
        
        public static string IDS_Field_LeaveWordMsg2 {
            get {
                return ResourceManager.GetString("IDS_Field_LeaveWordMsg2", resourceCulture);
            }
        }
        
        public static string IDS_Field_Member {
            get {
                return ResourceManager.GetString("IDS_Field_Member", resourceCulture);
            }
        }
        
        public static string IDS_Field_OperaterName {
            get {
                return ResourceManager.GetString("IDS_Field_OperaterName", resourceCulture);
            }
        }
        
        public static string IDS_Field_RemarkAdd {
            get {
                return ResourceManager.GetString("IDS_Field_RemarkAdd", resourceCulture);
            }
        }
        
        public static string IDS_Field_RemarkDate {
            get {
                return ResourceManager.GetString("IDS_Field_RemarkDate", resourceCulture);
            }
        }
        
        public static string IDS_Field_RemarkId {
            get {
                return ResourceManager.GetString("IDS_Field_RemarkId", resourceCulture);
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
        
        public static string IDS_FormField_EditProductr {
            get {
                return ResourceManager.GetString("IDS_FormField_EditProductr", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SearchOrder {
            get {
                return ResourceManager.GetString("IDS_FormField_SearchOrder", resourceCulture);
            }
        }
        
        public static string IDS_FormField_SendGoods {
            get {
                return ResourceManager.GetString("IDS_FormField_SendGoods", resourceCulture);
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
        
        public static string IDS_grdPayment {
            get {
                return ResourceManager.GetString("IDS_grdPayment", resourceCulture);
            }
        }
        
        public static string IDS_grdShipTo {
            get {
                return ResourceManager.GetString("IDS_grdShipTo", resourceCulture);
            }
        }
        
        public static string IDS_grdStatusName {
            get {
                return ResourceManager.GetString("IDS_grdStatusName", resourceCulture);
            }
        }
        
        public static string IDS_grdUserName {
            get {
                return ResourceManager.GetString("IDS_grdUserName", resourceCulture);
            }
        }
        
        public static string IDS_Header_Options {
            get {
                return ResourceManager.GetString("IDS_Header_Options", resourceCulture);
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
        
        public static string IDS_Label_OfAgent {
            get {
                return ResourceManager.GetString("IDS_Label_OfAgent", resourceCulture);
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
        
        public static string IDS_Label_OrderLeaveWords1 {
            get {
                return ResourceManager.GetString("IDS_Label_OrderLeaveWords1", resourceCulture);
            }
        }
        
        public static string IDS_Label_OrderLeaveWords2 {
            get {
                return ResourceManager.GetString("IDS_Label_OrderLeaveWords2", resourceCulture);
            }
        }
        
        public static string IDS_Label_OrderLeaveWords3 {
            get {
                return ResourceManager.GetString("IDS_Label_OrderLeaveWords3", resourceCulture);
            }
        }
        
        public static string IDS_Label_OrderStatus {
            get {
                return ResourceManager.GetString("IDS_Label_OrderStatus", resourceCulture);
            }
        }
        
        public static string IDS_Label_OrderType {
            get {
                return ResourceManager.GetString("IDS_Label_OrderType", resourceCulture);
            }
        }
        
        public static string IDS_Label_PageSize {
            get {
                return ResourceManager.GetString("IDS_Label_PageSize", resourceCulture);
            }
        }
        
        public static string IDS_Label_Shipping {
            get {
                return ResourceManager.GetString("IDS_Label_Shipping", resourceCulture);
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
        
        public static string IDS_Massage_ConfirmOrder_Error {
            get {
                return ResourceManager.GetString("IDS_Massage_ConfirmOrder_Error", resourceCulture);
            }
        }
        
        public static string IDS_Massage_ConfirmOrder_Success {
            get {
                return ResourceManager.GetString("IDS_Massage_ConfirmOrder_Success", resourceCulture);
            }
        }
        
        public static string IDS_Massage_ConfirmPay_Error {
            get {
                return ResourceManager.GetString("IDS_Massage_ConfirmPay_Error", resourceCulture);
            }
        }
        
        public static string IDS_Massage_ConfirmPay_Success {
            get {
                return ResourceManager.GetString("IDS_Massage_ConfirmPay_Success", resourceCulture);
            }
        }
        
        public static string IDS_Massage_PackGoods_Error {
            get {
                return ResourceManager.GetString("IDS_Massage_PackGoods_Error", resourceCulture);
            }
        }
        
        public static string IDS_Massage_PackGoods_Success {
            get {
                return ResourceManager.GetString("IDS_Massage_PackGoods_Success", resourceCulture);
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
        
        public static string IDS_Message_DeleteOrder_Error {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteOrder_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeleteOrder_Success {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteOrder_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_LeaveWord_Delete_Error {
            get {
                return ResourceManager.GetString("IDS_Message_LeaveWord_Delete_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_LeaveWord_Delete_Error1 {
            get {
                return ResourceManager.GetString("IDS_Message_LeaveWord_Delete_Error1", resourceCulture);
            }
        }
        
        public static string IDS_Message_LeaveWord_Delete_Success {
            get {
                return ResourceManager.GetString("IDS_Message_LeaveWord_Delete_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_NoChoise {
            get {
                return ResourceManager.GetString("IDS_Message_NoChoise", resourceCulture);
            }
        }
        
        public static string IDS_Message_Remark_Add_Error {
            get {
                return ResourceManager.GetString("IDS_Message_Remark_Add_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_Remark_Add_Error1 {
            get {
                return ResourceManager.GetString("IDS_Message_Remark_Add_Error1", resourceCulture);
            }
        }
        
        public static string IDS_Message_Remark_Add_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Remark_Add_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Remark_Delete_Error {
            get {
                return ResourceManager.GetString("IDS_Message_Remark_Delete_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_Remark_Delete_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Remark_Delete_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Remark_Post_Error {
            get {
                return ResourceManager.GetString("IDS_Message_Remark_Post_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_Remark_Post_Error1 {
            get {
                return ResourceManager.GetString("IDS_Message_Remark_Post_Error1", resourceCulture);
            }
        }
        
        public static string IDS_Message_Remark_Post_Error2 {
            get {
                return ResourceManager.GetString("IDS_Message_Remark_Post_Error2", resourceCulture);
            }
        }
        
        public static string IDS_Message_Remark_Post_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Remark_Post_Success", resourceCulture);
            }
        }
        
        public static string IDS_OrderOption {
            get {
                return ResourceManager.GetString("IDS_OrderOption", resourceCulture);
            }
        }
        
        public static string IDS_OrderOption_FinishedOrder {
            get {
                return ResourceManager.GetString("IDS_OrderOption_FinishedOrder", resourceCulture);
            }
        }
        
        public static string IDS_OrderOption_PackGoods {
            get {
                return ResourceManager.GetString("IDS_OrderOption_PackGoods", resourceCulture);
            }
        }
        
        public static string IDS_OrderOption_Pay {
            get {
                return ResourceManager.GetString("IDS_OrderOption_Pay", resourceCulture);
            }
        }
        
        public static string IDS_OrderStatus_All_Oreder {
            get {
                return ResourceManager.GetString("IDS_OrderStatus_All_Oreder", resourceCulture);
            }
        }
        
        public static string IDS_OrderStatus_BUYER_Refund {
            get {
                return ResourceManager.GetString("IDS_OrderStatus_BUYER_Refund", resourceCulture);
            }
        }
        
        public static string IDS_OrderStatus_BUYER_Requested {
            get {
                return ResourceManager.GetString("IDS_OrderStatus_BUYER_Requested", resourceCulture);
            }
        }
        
        public static string IDS_OrderStatus_Delivered {
            get {
                return ResourceManager.GetString("IDS_OrderStatus_Delivered", resourceCulture);
            }
        }
        
        public static string IDS_OrderStatus_Pay_Order {
            get {
                return ResourceManager.GetString("IDS_OrderStatus_Pay_Order", resourceCulture);
            }
        }
        
        public static string IDS_OrderStatus_PREPARE_GOODS {
            get {
                return ResourceManager.GetString("IDS_OrderStatus_PREPARE_GOODS", resourceCulture);
            }
        }
        
        public static string IDS_OrderStatus_TRADE_FINISHED {
            get {
                return ResourceManager.GetString("IDS_OrderStatus_TRADE_FINISHED", resourceCulture);
            }
        }
        
        public static string IDS_OrderStatus_WAIT_BUYER_PAY {
            get {
                return ResourceManager.GetString("IDS_OrderStatus_WAIT_BUYER_PAY", resourceCulture);
            }
        }
        
        public static string IDS_OrderStatus_WAIT_SELLER_SEND_GOODS {
            get {
                return ResourceManager.GetString("IDS_OrderStatus_WAIT_SELLER_SEND_GOODS", resourceCulture);
            }
        }
        
        public static string IDS_OrderType_All_Oreder {
            get {
                return ResourceManager.GetString("IDS_OrderType_All_Oreder", resourceCulture);
            }
        }
        
        public static string IDS_PageDesc {
            get {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        
        public static string IDS_PageDesc_LeaveWord {
            get {
                return ResourceManager.GetString("IDS_PageDesc_LeaveWord", resourceCulture);
            }
        }
        
        public static string IDS_PageDesc_Remark {
            get {
                return ResourceManager.GetString("IDS_PageDesc_Remark", resourceCulture);
            }
        }
        
        public static string IDS_PageTitle {
            get {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
        
        public static string IDS_PageTitle_LeaveWord {
            get {
                return ResourceManager.GetString("IDS_PageTitle_LeaveWord", resourceCulture);
            }
        }
        
        public static string IDS_PageTitle_Remark {
            get {
                return ResourceManager.GetString("IDS_PageTitle_Remark", resourceCulture);
            }
        }
    }
}
