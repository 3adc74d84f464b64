namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class VoteItems {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal VoteItems() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.VoteItems", typeof(VoteItems).Assembly);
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
        
        public static string IDM_grdVoteItmeName {
            get {
                return ResourceManager.GetString("IDM_grdVoteItmeName", resourceCulture);
            }
        }
        
        public static string IDS_Button_AddVoteItem {
            get {
                return ResourceManager.GetString("IDS_Button_AddVoteItem", resourceCulture);
            }
        }
        
        public static string IDS_Button_Update {
            get {
                return ResourceManager.GetString("IDS_Button_Update", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Name_StringLength {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Name_StringLength", resourceCulture);
            }
        }
        
        public static string IDS_FormField_CancelVoteItem {
            get {
                return ResourceManager.GetString("IDS_FormField_CancelVoteItem", resourceCulture);
            }
        }
        
        public static string IDS_FormField_DeleteVoteItem {
            get {
                return ResourceManager.GetString("IDS_FormField_DeleteVoteItem", resourceCulture);
            }
        }
        
        public static string IDS_FormField_EditVoteItem {
            get {
                return ResourceManager.GetString("IDS_FormField_EditVoteItem", resourceCulture);
            }
        }
        
        public static string IDS_FormField_UpdateVoteItem {
            get {
                return ResourceManager.GetString("IDS_FormField_UpdateVoteItem", resourceCulture);
            }
        }
        
        public static string IDS_FromField_lblVoteItem {
            get {
                return ResourceManager.GetString("IDS_FromField_lblVoteItem", resourceCulture);
            }
        }
        
        public static string IDS_grdVoteItmeCount {
            get {
                return ResourceManager.GetString("IDS_grdVoteItmeCount", resourceCulture);
            }
        }
        
        public static string IDS_grdVoteItmeLenth {
            get {
                return ResourceManager.GetString("IDS_grdVoteItmeLenth", resourceCulture);
            }
        }
        
        public static string IDS_grdVoteItmePercentage {
            get {
                return ResourceManager.GetString("IDS_grdVoteItmePercentage", resourceCulture);
            }
        }
        
        public static string IDS_Header_Options {
            get {
                return ResourceManager.GetString("IDS_Header_Options", resourceCulture);
            }
        }
        
        public static string IDS_Help_Name {
            get {
                return ResourceManager.GetString("IDS_Help_Name", resourceCulture);
            }
        }
        
        public static string IDS_Label_AddVoteItemTitle {
            get {
                return ResourceManager.GetString("IDS_Label_AddVoteItemTitle", resourceCulture);
            }
        }
        
        public static string IDS_Label_ReturnVotes {
            get {
                return ResourceManager.GetString("IDS_Label_ReturnVotes", resourceCulture);
            }
        }
        
        public static string IDS_Label_UpdateVoteTitle {
            get {
                return ResourceManager.GetString("IDS_Label_UpdateVoteTitle", resourceCulture);
            }
        }
        
        public static string IDS_Label_VoteItemName {
            get {
                return ResourceManager.GetString("IDS_Label_VoteItemName", resourceCulture);
            }
        }
        
        public static string IDS_Literal_AddVoteItem {
            get {
                return ResourceManager.GetString("IDS_Literal_AddVoteItem", resourceCulture);
            }
        }
        
        public static string IDS_Message_AddVoteItem_Error {
            get {
                return ResourceManager.GetString("IDS_Message_AddVoteItem_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_AddVoteItem_Success {
            get {
                return ResourceManager.GetString("IDS_Message_AddVoteItem_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeleteVoteItem_Error {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteVoteItem_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeleteVoteItem_Success {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteVoteItem_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeleteVoteItems_Success {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteVoteItems_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_UnCheck {
            get {
                return ResourceManager.GetString("IDS_Message_UnCheck", resourceCulture);
            }
        }
        
        public static string IDS_Message_UpdateVoteItem_Error {
            get {
                return ResourceManager.GetString("IDS_Message_UpdateVoteItem_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_UpdateVoteItem_Success {
            get {
                return ResourceManager.GetString("IDS_Message_UpdateVoteItem_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Vote_Strat {
            get {
                return ResourceManager.GetString("IDS_Message_Vote_Strat", resourceCulture);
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
