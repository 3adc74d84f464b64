namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    internal class AgentialRanks {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AgentialRanks() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.AgentialRanks", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string IDS_Button_AddAgentialRanks {
            get {
                return ResourceManager.GetString("IDS_Button_AddAgentialRanks", resourceCulture);
            }
        }
        
        internal static string IDS_Button_EditAgentialRanks {
            get {
                return ResourceManager.GetString("IDS_Button_EditAgentialRanks", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_CreatorUserId {
            get {
                return ResourceManager.GetString("IDS_DataField_CreatorUserId", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_DiscountRate {
            get {
                return ResourceManager.GetString("IDS_DataField_DiscountRate", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_NumberOfAgentialRanks {
            get {
                return ResourceManager.GetString("IDS_DataField_NumberOfAgentialRanks", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_NumberOfMemberRanks {
            get {
                return ResourceManager.GetString("IDS_DataField_NumberOfMemberRanks", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_NumberOfPriceTemplets {
            get {
                return ResourceManager.GetString("IDS_DataField_NumberOfPriceTemplets", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_RankDesc {
            get {
                return ResourceManager.GetString("IDS_DataField_RankDesc", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_RankName {
            get {
                return ResourceManager.GetString("IDS_DataField_RankName", resourceCulture);
            }
        }
        
        internal static string IDS_DataField_RankPrice {
            get {
                return ResourceManager.GetString("IDS_DataField_RankPrice", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_AgentialRankNum {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_AgentialRankNum", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_AgentialRank_UnknowError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_AgentialRank_UnknowError", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_DeleteDenied {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DeleteDenied", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_MemberRanksNum {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_MemberRanksNum", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_NoCheck {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NoCheck", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_PriceTemplatesNum {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_PriceTemplatesNum", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_RankDesc {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_RankDesc", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_RankName {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_RankName", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_RankRate {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_RankRate", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_RnakPrice {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_RnakPrice", resourceCulture);
            }
        }
        
        internal static string IDS_Label_DiscountTitle {
            get {
                return ResourceManager.GetString("IDS_Label_DiscountTitle", resourceCulture);
            }
        }
        
        internal static string IDS_Label_Mark {
            get {
                return ResourceManager.GetString("IDS_Label_Mark", resourceCulture);
            }
        }
        
        internal static string IDS_Link_ProductPrice {
            get {
                return ResourceManager.GetString("IDS_Link_ProductPrice", resourceCulture);
            }
        }
        
        internal static string IDS_Message {
            get {
                return ResourceManager.GetString("IDS_Message", resourceCulture);
            }
        }
        
        internal static string IDS_Message_AddAgentialRankSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_AddAgentialRankSuccess", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Delete_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_Delete_SuccessNum {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_SuccessNum", resourceCulture);
            }
        }
        
        internal static string IDS_Message_EidtAgentialRankSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_EidtAgentialRankSuccess", resourceCulture);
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
