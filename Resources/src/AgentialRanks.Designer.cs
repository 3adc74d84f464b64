namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class AgentialRanks {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AgentialRanks() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.AgentialRanks", typeof(AgentialRanks).Assembly);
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
        
        public static string IDS_Button_AddAgentialRanks {
            get {
                return ResourceManager.GetString("IDS_Button_AddAgentialRanks", resourceCulture);
            }
        }
        
        public static string IDS_Button_EditAgentialRanks {
            get {
                return ResourceManager.GetString("IDS_Button_EditAgentialRanks", resourceCulture);
            }
        }
        
        public static string IDS_DataField_CreatorUserId {
            get {
                return ResourceManager.GetString("IDS_DataField_CreatorUserId", resourceCulture);
            }
        }
        
        public static string IDS_DataField_DiscountRate {
            get {
                return ResourceManager.GetString("IDS_DataField_DiscountRate", resourceCulture);
            }
        }
        
        public static string IDS_DataField_NumberOfAgentialRanks {
            get {
                return ResourceManager.GetString("IDS_DataField_NumberOfAgentialRanks", resourceCulture);
            }
        }
        
        public static string IDS_DataField_NumberOfMemberRanks {
            get {
                return ResourceManager.GetString("IDS_DataField_NumberOfMemberRanks", resourceCulture);
            }
        }
        
        public static string IDS_DataField_NumberOfPriceTemplets {
            get {
                return ResourceManager.GetString("IDS_DataField_NumberOfPriceTemplets", resourceCulture);
            }
        }
        
        public static string IDS_DataField_RankDesc {
            get {
                return ResourceManager.GetString("IDS_DataField_RankDesc", resourceCulture);
            }
        }
        
        public static string IDS_DataField_RankName {
            get {
                return ResourceManager.GetString("IDS_DataField_RankName", resourceCulture);
            }
        }
        
        public static string IDS_DataField_RankPrice {
            get {
                return ResourceManager.GetString("IDS_DataField_RankPrice", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_AgentialRank_UnknowError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_AgentialRank_UnknowError", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_AgentialRankNum {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_AgentialRankNum", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DeleteDenied {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DeleteDenied", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_MemberRanksNum {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_MemberRanksNum", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_MemberRanksNum1 {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_MemberRanksNum1", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_NoCheck {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NoCheck", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_PriceTemplatesNum {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_PriceTemplatesNum", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_RankDesc {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_RankDesc", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_RankName {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_RankName", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_RankRate {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_RankRate", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_RnakPrice {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_RnakPrice", resourceCulture);
            }
        }
        
        public static string IDS_Label_DiscountTitle {
            get {
                return ResourceManager.GetString("IDS_Label_DiscountTitle", resourceCulture);
            }
        }
        
        public static string IDS_Label_Mark {
            get {
                return ResourceManager.GetString("IDS_Label_Mark", resourceCulture);
            }
        }
        
        public static string IDS_Link_ProductPrice {
            get {
                return ResourceManager.GetString("IDS_Link_ProductPrice", resourceCulture);
            }
        }
        
        public static string IDS_Message {
            get {
                return ResourceManager.GetString("IDS_Message", resourceCulture);
            }
        }
        
        public static string IDS_Message_AddAgentialRankSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_AddAgentialRankSuccess", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_SuccessNum {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_SuccessNum", resourceCulture);
            }
        }
        
        public static string IDS_Message_EidtAgentialRankSuccess {
            get {
                return ResourceManager.GetString("IDS_Message_EidtAgentialRankSuccess", resourceCulture);
            }
        }
        
        public static string IDS_Message_UpdateDescription_Fail {
            get {
                return ResourceManager.GetString("IDS_Message_UpdateDescription_Fail", resourceCulture);
            }
        }
        
        public static string IDS_Message_UpdateName_Fail {
            get {
                return ResourceManager.GetString("IDS_Message_UpdateName_Fail", resourceCulture);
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
