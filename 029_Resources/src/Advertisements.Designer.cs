namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    internal class Advertisements {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Advertisements() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Advertisements", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        
        internal static string IDS_Button_AddAdvertisement {
            get {
                return ResourceManager.GetString("IDS_Button_AddAdvertisement", resourceCulture);
            }
        }
        
        internal static string IDS_Button_UpdateAdvertisement {
            get {
                return ResourceManager.GetString("IDS_Button_UpdateAdvertisement", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_AlternateText_StringLength {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_AlternateText_StringLength", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_Name_StringLength {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_Name_StringLength", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_NavigateUrl_StringLength {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_NavigateUrl_StringLength", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_DeleteAdvertisements {
            get {
                return ResourceManager.GetString("IDS_FormField_DeleteAdvertisements", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_EditAdvertisement {
            get {
                return ResourceManager.GetString("IDS_FormField_EditAdvertisement", resourceCulture);
            }
        }
        
        internal static string IDS_FromField_lblAdvertisements {
            get {
                return ResourceManager.GetString("IDS_FromField_lblAdvertisements", resourceCulture);
            }
        }
        
        internal static string IDS_grdAdvertisementName {
            get {
                return ResourceManager.GetString("IDS_grdAdvertisementName", resourceCulture);
            }
        }
        
        internal static string IDS_grdAlternateText {
            get {
                return ResourceManager.GetString("IDS_grdAlternateText", resourceCulture);
            }
        }
        
        internal static string IDS_grdImageUrl {
            get {
                return ResourceManager.GetString("IDS_grdImageUrl", resourceCulture);
            }
        }
        
        internal static string IDS_grdImpressions {
            get {
                return ResourceManager.GetString("IDS_grdImpressions", resourceCulture);
            }
        }
        
        internal static string IDS_grdNavigateUrl {
            get {
                return ResourceManager.GetString("IDS_grdNavigateUrl", resourceCulture);
            }
        }
        
        internal static string IDS_Header_Options {
            get {
                return ResourceManager.GetString("IDS_Header_Options", resourceCulture);
            }
        }
        
        internal static string IDS_Help_AlternateText {
            get {
                return ResourceManager.GetString("IDS_Help_AlternateText", resourceCulture);
            }
        }
        
        internal static string IDS_help_Impressions {
            get {
                return ResourceManager.GetString("IDS_help_Impressions", resourceCulture);
            }
        }
        
        internal static string IDS_Help_Name {
            get {
                return ResourceManager.GetString("IDS_Help_Name", resourceCulture);
            }
        }
        
        internal static string IDS_help_NavigateUrl {
            get {
                return ResourceManager.GetString("IDS_help_NavigateUrl", resourceCulture);
            }
        }
        
        internal static string IDS_Label_AdvertisementName {
            get {
                return ResourceManager.GetString("IDS_Label_AdvertisementName", resourceCulture);
            }
        }
        
        internal static string IDS_Label_AlternateText {
            get {
                return ResourceManager.GetString("IDS_Label_AlternateText", resourceCulture);
            }
        }
        
        internal static string IDS_Label_ImageUrl {
            get {
                return ResourceManager.GetString("IDS_Label_ImageUrl", resourceCulture);
            }
        }
        
        internal static string IDS_Label_Impressions {
            get {
                return ResourceManager.GetString("IDS_Label_Impressions", resourceCulture);
            }
        }
        
        internal static string IDS_Label_NavigateUrl {
            get {
                return ResourceManager.GetString("IDS_Label_NavigateUrl", resourceCulture);
            }
        }
        
        internal static string IDS_Label_ReturnAdvPositions {
            get {
                return ResourceManager.GetString("IDS_Label_ReturnAdvPositions", resourceCulture);
            }
        }
        
        internal static string IDS_Literal_AddAdvertisements {
            get {
                return ResourceManager.GetString("IDS_Literal_AddAdvertisements", resourceCulture);
            }
        }
        
        internal static string IDS_Literal_UpdateAdvertisements {
            get {
                return ResourceManager.GetString("IDS_Literal_UpdateAdvertisements", resourceCulture);
            }
        }
        
        internal static string IDS_Message_AddAdvertisement_Error {
            get {
                return ResourceManager.GetString("IDS_Message_AddAdvertisement_Error", resourceCulture);
            }
        }
        
        internal static string IDS_Message_AddAdvertisement_Success {
            get {
                return ResourceManager.GetString("IDS_Message_AddAdvertisement_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_DeleteAdvertisements_Success {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteAdvertisements_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_DeleteAdvPosition_Error {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteAdvPosition_Error", resourceCulture);
            }
        }
        
        internal static string IDS_Message_DeleteAdvPosition_Success {
            get {
                return ResourceManager.GetString("IDS_Message_DeleteAdvPosition_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_ImagerUrl_Null {
            get {
                return ResourceManager.GetString("IDS_Message_ImagerUrl_Null", resourceCulture);
            }
        }
        
        internal static string IDS_Message_UnCheck {
            get {
                return ResourceManager.GetString("IDS_Message_UnCheck", resourceCulture);
            }
        }
        
        internal static string IDS_Message_UpdatAdvertisement_Success {
            get {
                return ResourceManager.GetString("IDS_Message_UpdatAdvertisement_Success", resourceCulture);
            }
        }
        
        internal static string IDS_Message_UpdateAdvertisement_Error {
            get {
                return ResourceManager.GetString("IDS_Message_UpdateAdvertisement_Error", resourceCulture);
            }
        }
        
        internal static string IDS_Message_uploadedImage_Error {
            get {
                return ResourceManager.GetString("IDS_Message_uploadedImage_Error", resourceCulture);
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
