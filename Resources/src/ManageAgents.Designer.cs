namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ManageAgents {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ManageAgents() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ManageAgents", typeof(ManageAgents).Assembly);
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
        
        public static string IDS_Button_Save {
            get {
                return ResourceManager.GetString("IDS_Button_Save", resourceCulture);
            }
        }
        
        public static string IDS_Delete_Message {
            get {
                return ResourceManager.GetString("IDS_Delete_Message", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Edit_No_Check {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Edit_No_Check", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_No_Check {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_No_Check", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Save_No_Check {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Save_No_Check", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Save_Profile_Fail {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Save_Profile_Fail", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_UnKnowError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKnowError", resourceCulture);
            }
        }
        
        public static string IDS_FormField_AccountSummary {
            get {
                return ResourceManager.GetString("IDS_FormField_AccountSummary", resourceCulture);
            }
        }
        
        public static string IDS_FormField_AgentRank {
            get {
                return ResourceManager.GetString("IDS_FormField_AgentRank", resourceCulture);
            }
        }
        
        public static string IDS_FormField_DeductDetails {
            get {
                return ResourceManager.GetString("IDS_FormField_DeductDetails", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ManageAgents {
            get {
                return ResourceManager.GetString("IDS_FormField_ManageAgents", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ManageMemebers {
            get {
                return ResourceManager.GetString("IDS_FormField_ManageMemebers", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ManagePriceTemplets {
            get {
                return ResourceManager.GetString("IDS_FormField_ManagePriceTemplets", resourceCulture);
            }
        }
        
        public static string IDS_FormField_MemberRank {
            get {
                return ResourceManager.GetString("IDS_FormField_MemberRank", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ReCharge {
            get {
                return ResourceManager.GetString("IDS_FormField_ReCharge", resourceCulture);
            }
        }
        
        public static string IDS_FromField_AddAgent {
            get {
                return ResourceManager.GetString("IDS_FromField_AddAgent", resourceCulture);
            }
        }
        
        public static string IDS_Header_AgentRank {
            get {
                return ResourceManager.GetString("IDS_Header_AgentRank", resourceCulture);
            }
        }
        
        public static string IDS_Header_CreateDate {
            get {
                return ResourceManager.GetString("IDS_Header_CreateDate", resourceCulture);
            }
        }
        
        public static string IDS_Header_Email {
            get {
                return ResourceManager.GetString("IDS_Header_Email", resourceCulture);
            }
        }
        
        public static string IDS_Header_Points {
            get {
                return ResourceManager.GetString("IDS_Header_Points", resourceCulture);
            }
        }
        
        public static string IDS_Header_PriceTemplet {
            get {
                return ResourceManager.GetString("IDS_Header_PriceTemplet", resourceCulture);
            }
        }
        
        public static string IDS_Header_UserName {
            get {
                return ResourceManager.GetString("IDS_Header_UserName", resourceCulture);
            }
        }
        
        public static string IDS_Header_UserRank {
            get {
                return ResourceManager.GetString("IDS_Header_UserRank", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Number {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Number", resourceCulture);
            }
        }
        
        public static string IDS_Message_Delete_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Delete_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Save_Profile_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Save_Profile_Success", resourceCulture);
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
        
        public static string IDS_Tabs_AccountSummary {
            get {
                return ResourceManager.GetString("IDS_Tabs_AccountSummary", resourceCulture);
            }
        }
        
        public static string IDS_Tabs_AgentPriceTemplets {
            get {
                return ResourceManager.GetString("IDS_Tabs_AgentPriceTemplets", resourceCulture);
            }
        }
        
        public static string IDS_Tabs_AgentRank {
            get {
                return ResourceManager.GetString("IDS_Tabs_AgentRank", resourceCulture);
            }
        }
        
        public static string IDS_Tabs_ManageAgents {
            get {
                return ResourceManager.GetString("IDS_Tabs_ManageAgents", resourceCulture);
            }
        }
        
        public static string IDS_Tabs_ManageMemebers {
            get {
                return ResourceManager.GetString("IDS_Tabs_ManageMemebers", resourceCulture);
            }
        }
        
        public static string IDS_Tabs_MemberRank {
            get {
                return ResourceManager.GetString("IDS_Tabs_MemberRank", resourceCulture);
            }
        }
    }
}
