namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SetProductAgentPrice {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SetProductAgentPrice() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.SetProductAgentPrice", typeof(SetProductAgentPrice).Assembly);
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
        
        public static string IDS_Button_Back {
            get {
                return ResourceManager.GetString("IDS_Button_Back", resourceCulture);
            }
        }
        
        public static string IDS_Button_Settings {
            get {
                return ResourceManager.GetString("IDS_Button_Settings", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_PleaseCheck {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_PleaseCheck", resourceCulture);
            }
        }
        
        public static string IDS_FormField_lblAgentRank {
            get {
                return ResourceManager.GetString("IDS_FormField_lblAgentRank", resourceCulture);
            }
        }
        
        public static string IDS_Header_AgentPrice {
            get {
                return ResourceManager.GetString("IDS_Header_AgentPrice", resourceCulture);
            }
        }
        
        public static string IDS_Header_CostPrice {
            get {
                return ResourceManager.GetString("IDS_Header_CostPrice", resourceCulture);
            }
        }
        
        public static string IDS_Header_MarketPrice {
            get {
                return ResourceManager.GetString("IDS_Header_MarketPrice", resourceCulture);
            }
        }
        
        public static string IDS_Header_ProductName {
            get {
                return ResourceManager.GetString("IDS_Header_ProductName", resourceCulture);
            }
        }
        
        public static string IDS_Header_Profit {
            get {
                return ResourceManager.GetString("IDS_Header_Profit", resourceCulture);
            }
        }
        
        public static string IDS_Header_SalePrice {
            get {
                return ResourceManager.GetString("IDS_Header_SalePrice", resourceCulture);
            }
        }
        
        public static string IDS_Header_SKU {
            get {
                return ResourceManager.GetString("IDS_Header_SKU", resourceCulture);
            }
        }
        
        public static string IDS_Label_CurrentAgentRank {
            get {
                return ResourceManager.GetString("IDS_Label_CurrentAgentRank", resourceCulture);
            }
        }
        
        public static string IDS_Message_Add_Error {
            get {
                return ResourceManager.GetString("IDS_Message_Add_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_Add_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Add_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_Add_Success_Number {
            get {
                return ResourceManager.GetString("IDS_Message_Add_Success_Number", resourceCulture);
            }
        }
        
        public static string IDS_Message_AgentAdd_Success {
            get {
                return ResourceManager.GetString("IDS_Message_AgentAdd_Success", resourceCulture);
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
