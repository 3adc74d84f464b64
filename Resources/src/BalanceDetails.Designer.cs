namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class BalanceDetails {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BalanceDetails() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.BalanceDetails", typeof(BalanceDetails).Assembly);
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
        
        public static string IDS_Button_QueryBalanceDetails_OK {
            get {
                return ResourceManager.GetString("IDS_Button_QueryBalanceDetails_OK", resourceCulture);
            }
        }
        
        public static string IDS_Header_Balance {
            get {
                return ResourceManager.GetString("IDS_Header_Balance", resourceCulture);
            }
        }
        
        public static string IDS_Header_Expenses {
            get {
                return ResourceManager.GetString("IDS_Header_Expenses", resourceCulture);
            }
        }
        
        public static string IDS_Header_Income {
            get {
                return ResourceManager.GetString("IDS_Header_Income", resourceCulture);
            }
        }
        
        public static string IDS_Header_JournalNumber {
            get {
                return ResourceManager.GetString("IDS_Header_JournalNumber", resourceCulture);
            }
        }
        
        public static string IDS_Header_Remark {
            get {
                return ResourceManager.GetString("IDS_Header_Remark", resourceCulture);
            }
        }
        
        public static string IDS_Header_TradeDate {
            get {
                return ResourceManager.GetString("IDS_Header_TradeDate", resourceCulture);
            }
        }
        
        public static string IDS_Header_TradeType {
            get {
                return ResourceManager.GetString("IDS_Header_TradeType", resourceCulture);
            }
        }
        
        public static string IDS_Label_CurrentUser {
            get {
                return ResourceManager.GetString("IDS_Label_CurrentUser", resourceCulture);
            }
        }
        
        public static string IDS_Literal_FromDate {
            get {
                return ResourceManager.GetString("IDS_Literal_FromDate", resourceCulture);
            }
        }
        
        public static string IDS_Literal_SearchTitle {
            get {
                return ResourceManager.GetString("IDS_Literal_SearchTitle", resourceCulture);
            }
        }
        
        public static string IDS_Literal_ToDate {
            get {
                return ResourceManager.GetString("IDS_Literal_ToDate", resourceCulture);
            }
        }
        
        public static string IDS_Literal_TradeType {
            get {
                return ResourceManager.GetString("IDS_Literal_TradeType", resourceCulture);
            }
        }
        
        public static string IDS_Literal_UserName {
            get {
                return ResourceManager.GetString("IDS_Literal_UserName", resourceCulture);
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
