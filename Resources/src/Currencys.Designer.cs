namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class Currencys {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Currencys() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Currencys", typeof(Currencys).Assembly);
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
        
        public static string IDM_help01 {
            get {
                return ResourceManager.GetString("IDM_help01", resourceCulture);
            }
        }
        
        public static string IDM_help02 {
            get {
                return ResourceManager.GetString("IDM_help02", resourceCulture);
            }
        }
        
        public static string IDM_help3 {
            get {
                return ResourceManager.GetString("IDM_help3", resourceCulture);
            }
        }
        
        public static string IDM_help4 {
            get {
                return ResourceManager.GetString("IDM_help4", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Code {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Code", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Delete_defaultCurrency {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Delete_defaultCurrency", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_DupLicateCurrency {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_DupLicateCurrency", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_ExchangeRate
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_ExchangeRate", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_ExchangeRateError
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_ExchangeRateError", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Name
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_Name", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_Symbol
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_Symbol", resourceCulture);
            }
        }

        public static string IDS_ErrorMessage_UnKnowError {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_UnKnowError", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Code
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_Code", resourceCulture);
            }
        }
        
        public static string IDS_FormField_ExchangeRate
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_ExchangeRate", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Name
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_Name", resourceCulture);
            }
        }
        
        public static string IDS_FormField_Symbol
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_Symbol", resourceCulture);
            }
        }
        
        public static string IDS_Header_Code
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Code", resourceCulture);
            }
        }
        
        public static string IDS_Header_ExchangeRate
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_ExchangeRate", resourceCulture);
            }
        }
        
        public static string IDS_Header_Name
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Name", resourceCulture);
            }
        }
        
        public static string IDS_Header_Symbol
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Symbol", resourceCulture);
            }
        }
        
        public static string IDS_Message_AddCurrency_Success {
            get {
                return ResourceManager.GetString("IDS_Message_AddCurrency_Success", resourceCulture);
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
        
        public static string IDS_Message_Update_Success {
            get {
                return ResourceManager.GetString("IDS_Message_Update_Success", resourceCulture);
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
        
        public static string IDS_Title_AddCurrencys
        {
            get
            {
                return ResourceManager.GetString("IDS_Title_AddCurrencys", resourceCulture);
            }
        }
        
        public static string IDS_Title_EditCurrencys
        {
            get
            {
                return ResourceManager.GetString("IDS_Title_EditCurrencys", resourceCulture);
            }
        }
    }
}
