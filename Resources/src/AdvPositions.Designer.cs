namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class AdvPositions {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AdvPositions() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.AdvPositions", typeof(AdvPositions).Assembly);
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
        
        public static string IDS_Button_AddAdvPosition {
            get {
                return ResourceManager.GetString("IDS_Button_AddAdvPosition", resourceCulture);
            }
        }
        
        public static string IDS_Button_Cancel {
            get {
                return ResourceManager.GetString("IDS_Button_Cancel", resourceCulture);
            }
        }
        
        public static string IDS_Button_UpdateAdvPosition {
            get {
                return ResourceManager.GetString("IDS_Button_UpdateAdvPosition", resourceCulture);
            }
        }
        
        public static string IDS_EditPageDesc {
            get {
                return ResourceManager.GetString("IDS_EditPageDesc", resourceCulture);
            }
        }
        
        public static string IDS_EditPageTitle {
            get {
                return ResourceManager.GetString("IDS_EditPageTitle", resourceCulture);
            }
        }
        
        public static string IDS_ErrorMessage_Name_StringLength {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Name_StringLength", resourceCulture);
            }
        }
        
        public static string IDS_FormField_AdvPosition {
            get {
                return ResourceManager.GetString("IDS_FormField_AdvPosition", resourceCulture);
            }
        }

        public static string IDS_FormField_CancelPosition
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_CancelPosition", resourceCulture);
            }
        }

        public static string IDS_FormField_DeleteAdvPositions {
            get {
                return ResourceManager.GetString("IDS_FormField_DeleteAdvPositions", resourceCulture);
            }
        }
        
        public static string IDS_FormField_EditAdvPosition {
            get {
                return ResourceManager.GetString("IDS_FormField_EditAdvPosition", resourceCulture);
            }
        }

        public static string IDS_FormField_UpdateAdvPosition
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_UpdateAdvPosition", resourceCulture);
            }
        }

        public static string IDS_grdAdRotator
        {
            get
            {
                return ResourceManager.GetString("IDS_grdAdRotator", resourceCulture);
            }
        }

        public static string IDS_grdAdvPositionName
        {
            get
            {
                return ResourceManager.GetString("IDS_grdAdvPositionName", resourceCulture);
            }
        }

        public static string IDS_grdShopType
        {
            get
            {
                return ResourceManager.GetString("IDS_grdShopType", resourceCulture);
            }
        }
        
        public static string IDS_Header_Options
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Options", resourceCulture);
            }
        }
        
        public static string IDS_help_AdvPositionId
        {
            get
            {
                return ResourceManager.GetString("IDS_help_AdvPositionId", resourceCulture);
            }
        }
        
        public static string IDS_help_height
        {
            get
            {
                return ResourceManager.GetString("IDS_help_height", resourceCulture);
            }
        }
        
        public static string IDS_Help_Name
        {
            get
            {
                return ResourceManager.GetString("IDS_Help_Name", resourceCulture);
            }
        }
        
        public static string IDS_help_RepeatColumns
        {
            get
            {
                return ResourceManager.GetString("IDS_help_RepeatColumns", resourceCulture);
            }
        }
        
        public static string IDS_help_ShowType
        {
            get
            {
                return ResourceManager.GetString("IDS_help_ShowType", resourceCulture);
            }
        }
        
        public static string IDS_help_width
        {
            get
            {
                return ResourceManager.GetString("IDS_help_width", resourceCulture);
            }
        }
        
        public static string IDS_Label_AdvHtml
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_AdvHtml", resourceCulture);
            }
        }
        
        public static string IDS_Label_AdvPositionId
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_AdvPositionId", resourceCulture);
            }
        }
        
        public static string IDS_Label_AdvPositionName
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_AdvPositionName", resourceCulture);
            }
        }
        
        public static string IDS_Label_AdvPositionSize
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_AdvPositionSize", resourceCulture);
            }
        }
        
        public static string IDS_Label_RepeatColumns
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_RepeatColumns", resourceCulture);
            }
        }
        
        public static string IDS_Label_ShowType
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_ShowType", resourceCulture);
            }
        }
        
        public static string IDS_Literal_AddAdvPositions
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_AddAdvPositions", resourceCulture);
            }
        }
        
        public static string IDS_Literal_UpdateAdvPositions
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_UpdateAdvPositions", resourceCulture);
            }
        }
        
        public static string IDS_Message_AddAdvPosition_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_AddAdvPosition_Error", resourceCulture);
            }
        }

        public static string IDS_Message_AddAdvPosition_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_AddAdvPosition_Success", resourceCulture);
            }
        }

        public static string IDS_Message_DeleteAdvPosition_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_DeleteAdvPosition_Error", resourceCulture);
            }
        }
        
        public static string IDS_Message_DeleteAdvPosition_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_DeleteAdvPosition_Success", resourceCulture);
            }
        }
        
        public static string IDS_Message_UnCheck
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_UnCheck", resourceCulture);
            }
        }
        
        public static string IDS_Message_UpdatAdvPosition_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_UpdatAdvPosition_Success", resourceCulture);
            }
        }

        public static string IDS_Message_UpdateAdvPosition_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_UpdateAdvPosition_Error", resourceCulture);
            }
        }
        
        public static string IDS_PageDesc
        {
            get
            {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }

        public static string IDS_PageTitle
        {
            get
            {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}
