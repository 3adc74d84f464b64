using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;

namespace Resources
{
    [GeneratedCode("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [DebuggerNonUserCode]
    internal class SiteContent
    {
        private static System.Resources.ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal SiteContent()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager("Resources.SiteContent", Assembly.Load("App_GlobalResources"));
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string IDM_lblBrandIconWidth
        {
            get
            {
                return ResourceManager.GetString("IDM_lblBrandIconWidth", resourceCulture);
            }
        }
        internal static string IDM_lblBrandIconHeight
        {
            get
            {
                return ResourceManager.GetString("IDM_lblBrandIconHeight", resourceCulture);
            }
        }
        internal static string IDM_lblCategoryIconHeight
        {
            get
            {
                return ResourceManager.GetString("IDM_lblCategoryIconHeight", resourceCulture);
            }
        }
        internal static string IDM_lblCategoryIconWidth
        {
            get
            {
                return ResourceManager.GetString("IDM_lblCategoryIconWidth", resourceCulture);
            }
        }
        internal static string IDM_lblProductOriginalPictureWidth
        {
            get
            {
                return ResourceManager.GetString("IDM_lblProductOriginalPictureWidth", resourceCulture);
            }
        }
        internal static string IDM_lblProductOriginalPictureHeight
        {
            get
            {
                return ResourceManager.GetString("IDM_lblProductOriginalPictureHeight", resourceCulture);
            }
        }
        internal static string IDM_lblProductThumbnailPictureWidth
        {
            get
            {
                return ResourceManager.GetString("IDM_lblProductThumbnailPictureWidth", resourceCulture);
            }
        }
        internal static string IDM_lblProductThumbnailPictureHeight
        {
            get
            {
                return ResourceManager.GetString("IDM_lblProductThumbnailPictureHeight", resourceCulture);
            }
        }
        internal static string IDM_lblMinDrawMoney
        {
            get
            {
                return ResourceManager.GetString("IDM_lblMinDrawMoney", resourceCulture);
            }
        }
        internal static string IDM_NoPicture
        {
            get
            {
                return ResourceManager.GetString("IDM_NoPicture", resourceCulture);
            }
        }
        internal static string IDM_lblDefaultTheme
        {
            get
            {
                return ResourceManager.GetString("IDM_lblDefaultTheme", resourceCulture);
            }
        }
        internal static string IDM_btnRebuild
        {
            get
            {
                return ResourceManager.GetString("IDM_btnRebuild", resourceCulture);
            }
        }
        internal static string IDS_PageDesc
        {
            get
            {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }
        internal static string IDS_PageTitle
        {
            get
            {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
        internal static string IDM_btnChangeSet
        {
            get
            {
                return ResourceManager.GetString("IDM_btnChangeSet", resourceCulture);
            }
        }
        internal static string IDM_btnChangeProductSettings
        {
            get
            {
                return ResourceManager.GetString("IDM_btnChangeProductSettings", resourceCulture);
            }
        }
        internal static string IDS_btnChangeProductSettings_Click_Msg_OK
        {
            get
            {
                return ResourceManager.GetString("IDS_btnChangeProductSettings_Click_Msg_OK", resourceCulture);
            }
        }
        internal static string IDM_btnChangeRegistrationSettings
        {
            get
            {
                return ResourceManager.GetString("IDM_btnChangeRegistrationSettings", resourceCulture);
            }
        }
        internal static string IDS_Fild_ShowDays
        {
            get
            {
                return ResourceManager.GetString("IDS_Fild_ShowDays", resourceCulture);
            }
        }
        internal static string IDS_MessageFront_ShowDays
        {
            get
            {
                return ResourceManager.GetString("IDS_MessageFront_ShowDays", resourceCulture);
            }
        }
        internal static string IDS_MessageFront_ShowDays_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_MessageFront_ShowDays_Error", resourceCulture);
            }
        }
        internal static string IDS_FromField_NamePrice
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_NamePrice", resourceCulture);
            }
        }
        internal static string IDS_Message_NamePrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_NamePrice", resourceCulture);
            }
        }
        internal static string IDS_Message_NamePrice_Error
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_NamePrice_Error", resourceCulture);
            }
        }
        internal static string IDS_lblLogo
        {
            get
            {
                return ResourceManager.GetString("IDS_lblLogo", resourceCulture);
            }
        }
        internal static string IDS_Message_TermsOfServiceNull
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_TermsOfServiceNull", resourceCulture);
            }
        }
        internal static string IDS_Invalid_TermsOfServiceUrl_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_Invalid_TermsOfServiceUrl_FormatError", resourceCulture);
            }
        }
        internal static string IDS_Message_SiteContent_NullMessage
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_SiteContent_NullMessage", resourceCulture);
            }
        }
        internal static string IDS_Message_PageSize_Nullvalue
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_PageSize_Nullvalue", resourceCulture);
            }
        }
        internal static string IDS_Message_PageSize_FormateError
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_PageSize_FormateError", resourceCulture);
            }
        }
        internal static string IDS_Message_ShippingAddressQuantity_FormateError
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_ShippingAddressQuantity_FormateError", resourceCulture);
            }
        }
        internal static string IDS_Message_ShippingAddressQuantity_NotMember
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_ShippingAddressQuantity_NotMember", resourceCulture);
            }
        }
        internal static string IDS_Message_MaxUploadSize_Nullvalue
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_MaxUploadSize_Nullvalue", resourceCulture);
            }
        }
        internal static string IDS_btnChangeSiteSet_Click_Ok_Msg
        {
            get
            {
                return ResourceManager.GetString("IDS_btnChangeSiteSet_Click_Ok_Msg", resourceCulture);
            }
        }
        internal static string IDS_ErrorMessage_UploadImage
        {
            get
            {
                return ResourceManager.GetString("IDS_ErrorMessage_UploadImage", resourceCulture);
            }
        }
        internal static string IDM_ProductIcon
        {
            get
            {
                return ResourceManager.GetString("IDM_ProductIcon", resourceCulture);
            }
        }
        internal static string IDM_ProductCategoryIcon
        {
            get
            {
                return ResourceManager.GetString("IDM_ProductCategoryIcon", resourceCulture);
            }
        }
        #region IDM_producticonhelp
        //商品
        internal static string IDM_Producthelp01
        {
            get
            {
                return ResourceManager.GetString("IDM_Producthelp01", resourceCulture);
            }
        }

        internal static string IDM_Producthelp02
        {
            get
            {
                return ResourceManager.GetString("IDM_Producthelp02", resourceCulture);
            }
        }

        internal static string IDM_Producthelp03
        {
            get
            {
                return ResourceManager.GetString("IDM_Producthelp03", resourceCulture);
            }
        }

        internal static string IDM_Producthelp04
        {
            get
            {
                return ResourceManager.GetString("IDM_Producthelp04", resourceCulture);
            }
        }

        internal static string IDM_Producthelp05
        {
            get
            {
                return ResourceManager.GetString("IDM_Producthelp05", resourceCulture);
            }
        }

        internal static string IDM_Producthelp06
        {
            get
            {
                return ResourceManager.GetString("IDM_Producthelp06", resourceCulture);
            }
        }

        internal static string IDM_Producthelp07
        {
            get
            {
                return ResourceManager.GetString("IDM_Producthelp07", resourceCulture);
            }
        }

        internal static string IDM_Producthelp08
        {
            get
            {
                return ResourceManager.GetString("IDM_Producthelp08", resourceCulture);
            }
        }

        internal static string IDM_producthelp12
        {
            get
            {
                return ResourceManager.GetString("IDM_producthelp12", resourceCulture);
            }
        }
        #endregion

        internal static string IDM_Customhelp01
        {
            get
            {
                return ResourceManager.GetString("IDM_Customhelp01", resourceCulture);
            }
        }
        internal static string IDM_Customhelp02
        {
            get
            {
                return ResourceManager.GetString("IDM_Customhelp02", resourceCulture);
            }
        }
        internal static string IDM_Customhelp03
        {
            get
            {
                return ResourceManager.GetString("IDM_Customhelp03", resourceCulture);
            }
        }
        internal static string IDM_Customhelp04
        {
            get
            {
                return ResourceManager.GetString("IDM_Customhelp04", resourceCulture);
            }
        }
        internal static string IDM_Customhelp07
        {
            get
            {
                return ResourceManager.GetString("IDM_Customhelp07", resourceCulture);
            }
        }
        internal static string IDM_Customhelp09
        {
            get
            {
                return ResourceManager.GetString("IDM_Customhelp09", resourceCulture);
            }
        }
        internal static string IDM_Customhelp10
        {
            get
            {
                return ResourceManager.GetString("IDM_Customhelp10", resourceCulture);
            }
        }
        internal static string IDM_Customhelp14
        {
            get
            {
                return ResourceManager.GetString("IDM_Customhelp14", resourceCulture);
            }
        }
        internal static string IDM_Customhelp15
        {
            get
            {
                return ResourceManager.GetString("IDM_Customhelp15", resourceCulture);
            }
        }
        #region load 标题配置
        internal static string IDM_RegistrationSettingsTitle
        {
            get
            {
                return ResourceManager.GetString("IDM_RegistrationSettingsTitle", resourceCulture);
            }
        }

        internal static string IDM_RegistrationSettingsDescriptions
        {
            get
            {
                return ResourceManager.GetString("IDM_RegistrationSettingsDescriptions", resourceCulture);
            }
        }

        internal static string IDM_help01
        {
            get
            {
                return ResourceManager.GetString("IDM_help01", resourceCulture);
            }
        }

        internal static string IDM_help02
        {
            get
            {
                return ResourceManager.GetString("IDM_help02", resourceCulture);
            }
        }

        internal static string IDM_help03
        {
            get
            {
                return ResourceManager.GetString("IDM_help03", resourceCulture);
            }
        }

        internal static string IDM_help04
        {
            get
            {
                return ResourceManager.GetString("IDM_help04", resourceCulture);
            }
        }

        internal static string IDM_help05
        {
            get
            {
                return ResourceManager.GetString("IDM_help05", resourceCulture);
            }
        }

        internal static string IDM_help06
        {
            get
            {
                return ResourceManager.GetString("IDM_help06", resourceCulture);
            }
        }

        internal static string IDM_help07
        {
            get
            {
                return ResourceManager.GetString("IDM_help07", resourceCulture);
            }
        }

        internal static string IDM_help08
        {
            get
            {
                return ResourceManager.GetString("IDM_help08", resourceCulture);
            }
        }

        internal static string IDM_help11
        {
            get
            {
                return ResourceManager.GetString("IDM_help11", resourceCulture);
            }
        }

        internal static string IDM_help12
        {
            get
            {
                return ResourceManager.GetString("IDM_help12", resourceCulture);
            }
        }

        internal static string IDM_help13
        {
            get
            {
                return ResourceManager.GetString("IDM_help13", resourceCulture);
            }
        }

        internal static string IDM_help14
        {
            get
            {
                return ResourceManager.GetString("IDM_help14", resourceCulture);
            }
        }
        #endregion
        internal static string IDM_lblSitName
        {
            get
            {
                return ResourceManager.GetString("IDM_lblSitName", resourceCulture);
            }
        }
        internal static string IDM_lblSiteDescription
        {
            get
            {
                return ResourceManager.GetString("IDM_lblSiteDescription", resourceCulture);
            }
        }
        internal static string IDM_lblDefaultCurrency
        {
            get
            {
                return ResourceManager.GetString("IDM_lblDefaultCurrency", resourceCulture);
            }
        }
        internal static string IDM_lblShippingAddressQuantity
        {
            get
            {
                return ResourceManager.GetString("IDM_lblShippingAddressQuantity", resourceCulture);
            }
        }
        internal static string IDM_lblPageSize
        {
            get
            {
                return ResourceManager.GetString("IDM_lblPageSize", resourceCulture);
            }
        }
        internal static string IDM_lblRawAdditionalHeader
        {
            get
            {
                return ResourceManager.GetString("IDM_lblRawAdditionalHeader", resourceCulture);
            }
        }
        internal static string IDM_lblSearchMetaKeywords
        {
            get
            {
                return ResourceManager.GetString("IDM_lblSearchMetaKeywords", resourceCulture);
            }
        }
        internal static string IDM_lblSearchMetaDescription
        {
            get
            {
                return ResourceManager.GetString("IDM_lblSearchMetaDescription", resourceCulture);
            }
        }
        internal static string IDM_lblFooter
        {
            get
            {
                return ResourceManager.GetString("IDM_lblFooter", resourceCulture);
            }
        }
        internal static string IDM_lblCopyright
        {
            get
            {
                return ResourceManager.GetString("IDM_lblCopyright", resourceCulture);
            }
        }
        internal static string IDM_lblTermsOfService
        {
            get
            {
                return ResourceManager.GetString("IDM_lblTermsOfService", resourceCulture);
            }
        }
        internal static string IDS_Compare_ProductThumbnailPictureWidth_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_Compare_ProductThumbnailPictureWidth_FormatError", resourceCulture);
            }
        }
        internal static string IDS_Invalid_ProductThumbnailPictureWidth_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_Invalid_ProductThumbnailPictureWidth_FormatError", resourceCulture);
            }
        }

        internal static string IDS_Invalid_ProductThumbnailPictureHeight_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_Invalid_ProductThumbnailPictureHeight_FormatError", resourceCulture);
            }
        }

        internal static string IDS_Invalid_ProductOriginalPictureWidth_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_Invalid_ProductOriginalPictureWidth_FormatError", resourceCulture);
            }
        }

        internal static string IDS_Invalid_ProductOriginalPictureHeight_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_Invalid_ProductOriginalPictureHeight_FormatError", resourceCulture);
            }
        }

        internal static string IDS_Invalid_BrandIconWidth_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_Invalid_BrandIconWidth_FormatError", resourceCulture);
            }
        }

        internal static string IDS_Invalid_BrandIconHeight_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_Invalid_BrandIconHeight_FormatError", resourceCulture);
            }
        }

        internal static string IDS_Invalid_CategoryIconWidth_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_Invalid_CategoryIconWidth_FormatError", resourceCulture);
            }
        }

        internal static string IDS_Invalid_CategoryIconHeight_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_Invalid_CategoryIconHeight_FormatError", resourceCulture);
            }
        }
        internal static string IDM_lblMaxUploadSize
        {
            get
            {
                return ResourceManager.GetString("IDM_lblMaxUploadSize", resourceCulture);
            }
        }
        internal static string IDS_Button_GenerateKey
        {
            get
            {
                return ResourceManager.GetString("IDS_Button_GenerateKey", resourceCulture);
            }
        }
        internal static string IDS_Message_GenerateKey
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_GenerateKey", resourceCulture);
            }
        }
        internal static string IDS_Message_GenerateKeyTip
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_GenerateKeyTip", resourceCulture);
            }
        }
        internal static string IDS_Literal_VerifyCode
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_VerifyCode", resourceCulture);
            }
        }
        internal static string IDS_btnRegistrationSettings_Click_OK_Msg
        {
            get
            {
                return ResourceManager.GetString("IDS_btnRegistrationSettings_Click_OK_Msg", resourceCulture);
            }
        }
        internal static string IDS_SiteUrl
        {
            get
            {
                return ResourceManager.GetString("IDS_SiteUrl", resourceCulture);
            }
        }
        internal static string IDS_SiteUrl_Help
        {
            get
            {
                return ResourceManager.GetString("IDS_SiteUrl_Help", resourceCulture);
            }
        }
        internal static string IDS_SiteUrl_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_SiteUrl_FormatError", resourceCulture);
            }
        }
        internal static string IDM_lblMemberPaymentModeQuantity
        {
            get
            {
                return ResourceManager.GetString("IDM_lblMemberPaymentModeQuantity", resourceCulture);
            }
        }
        internal static string IDS_Invalid_MemberPaymentModeQuantity_FormatError
        {
            get
            {
                return ResourceManager.GetString("IDS_Invalid_MemberPaymentModeQuantity_FormatError", resourceCulture);

            }
        }
        internal static string IDS_Invalid_MemberPaymentModeQuantity_NotNumber
        {
            get
            {
                return ResourceManager.GetString("IDS_Invalid_MemberPaymentModeQuantity_NotNumber", resourceCulture);
            }
        }
        internal static string IDS_FromField_ProductPointSet
        {
            get
            {
                return ResourceManager.GetString("IDS_FromField_ProductPointSet", resourceCulture);
            }
        }
        internal static string IDS_Message_ProductPointSet
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_ProductPointSet", resourceCulture);
            }
        }
        internal static string IDS_Message_ProductPointSetSuccess
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_ProductPointSetSuccess", resourceCulture);
            }
        }
        internal static string IDS_btn_ProductPointSet
        {
            get
            {
                return ResourceManager.GetString("IDS_btn_ProductPointSet", resourceCulture);
            }
        }
        internal static string IDM_lblAllowLogin
        {
            get
            {
                return ResourceManager.GetString("IDM_lblAllowLogin", resourceCulture);
            }
        }
        internal static string IDM_lblAllowNewUserRegistration
        {
            get
            {
                return ResourceManager.GetString("IDM_lblAllowNewUserRegistration", resourceCulture);
            }
        }
        internal static string IDS_lblAllowLogin_No
        {
            get
            {
                return ResourceManager.GetString("IDS_lblAllowLogin_No", resourceCulture);
            }
        }
        internal static string IDS_lblAllowLogin_Yes
        {
            get
            {
                return ResourceManager.GetString("IDS_lblAllowLogin_Yes", resourceCulture);
            }
        }
        internal static string IDM_lblPasswordRecovery
        {
            get
            {
                return ResourceManager.GetString("IDM_lblPasswordRecovery", resourceCulture);
            }
        }

        internal static string IDM_lblAccountActivation
        {
            get
            {
                return ResourceManager.GetString("IDM_lblAccountActivation", resourceCulture);
            }
        }

        internal static string IDM_lblEnableWhoIsOnline
        {
            get
            {
                return ResourceManager.GetString("IDM_lblEnableWhoIsOnline", resourceCulture);
            }
        }
        internal static string IDM_lblEnableDisplayNames
        {
            get
            {
                return ResourceManager.GetString("IDM_lblEnableDisplayNames", resourceCulture);
            }
        }
        internal static string IDM_lblEnableHtmRewrite
        {
            get
            {
                return ResourceManager.GetString("IDM_lblEnableHtmRewrite", resourceCulture);
            }
        }

        internal static string IDM_lblEnableHtmRewrite_Help
        {
            get
            {
                return ResourceManager.GetString("IDM_lblEnableHtmRewrite_Help", resourceCulture);
            }
        }

        internal static string IDM_lblEnableVersionCheck
        {
            get
            {
                return ResourceManager.GetString("IDM_lblEnableVersionCheck", resourceCulture);
            }
        }
    }
}
