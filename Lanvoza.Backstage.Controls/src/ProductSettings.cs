using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.ProductSetting)]
    public class ProductSettings : AdminFramedTemplatedWebControl
    {
        #region 控件声明
        private TextBox txtProductOriginalPictureHeight;
        private TextBox txtProductOriginalPictureWidth;
        private TextBox txtProductThumbnailPictureHeight;
        private TextBox txtProductThumbnailPictureWidth;
        private IButton btnChangeProductSettings;
        private TextBox txtSearchKeywordLength;
        private TextBox txtSearchKeywordQuantity;
        #endregion
        #region 基础方法
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductSettings.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            txtProductOriginalPictureHeight = (TextBox)FindControl("txtProductOriginalPictureHeight");
            txtProductOriginalPictureWidth = (TextBox)FindControl("txtProductOriginalPictureWidth");
            txtProductThumbnailPictureHeight = (TextBox)FindControl("txtProductThumbnailPictureHeight");
            txtProductThumbnailPictureWidth = (TextBox)FindControl("txtProductThumbnailPictureWidth");
            btnChangeProductSettings = ButtonManager.Create(FindControl("btnChangeProductSettings"));
            txtSearchKeywordLength = (TextBox)FindControl("txtSearchKeywordLength");
            txtSearchKeywordQuantity = (TextBox)FindControl("txtSearchKeywordQuantity");
            
            InitializeChildControls();

            if (!Page.IsPostBack)
            {
                GetProductSettings();
            }
        }
        #endregion


        public void InitializeChildControls()
        {
            if (btnChangeProductSettings != null)
            {
                btnChangeProductSettings.Click += new EventHandler(btnChangeProductSettings_Click);
            }
        }


        private void btnChangeProductSettings_Click(object sender, EventArgs e)
        {
            SiteSettings settings = Lanvoza.SystemServices.HiContext.Current.SiteSettings;

            settings.ProductThumbnailPictureHeight = Globals.SafeInt(txtProductThumbnailPictureHeight.Text.Trim(), 50);

            settings.ProductThumbnailPictureWidth = Globals.SafeInt(txtProductThumbnailPictureWidth.Text.Trim(), 50);

            settings.ProductOriginalPictureHeight = Globals.SafeInt(txtProductOriginalPictureHeight.Text.Trim(), 100);
            settings.ProductOriginalPictureWidth = Globals.SafeInt(txtProductOriginalPictureWidth.Text.Trim(), 100);

            settings.SearchKeywordLength = Globals.SafeInt(txtSearchKeywordLength.Text.Trim(), 0);
            settings.SearchKeywordQuantity = Globals.SafeInt(txtSearchKeywordQuantity.Text.Trim(), 0);

            SiteSettingsManager.Save(settings);
            ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductSettings", "IDS_btnChangeProductSettings_Click_Msg_OK"), true);
        }


        public void GetProductSettings()
        {
            SiteSettings settings = Lanvoza.SystemServices.HiContext.Current.SiteSettings;
            txtProductThumbnailPictureHeight.Text = settings.ProductThumbnailPictureHeight.ToString(CultureInfo.InvariantCulture);
            txtProductThumbnailPictureWidth.Text = settings.ProductThumbnailPictureWidth.ToString(CultureInfo.InvariantCulture);
            txtProductOriginalPictureHeight.Text = settings.ProductOriginalPictureHeight.ToString(CultureInfo.InvariantCulture);
            txtProductOriginalPictureWidth.Text = settings.ProductOriginalPictureWidth.ToString(CultureInfo.InvariantCulture);
            txtSearchKeywordLength.Text = settings.SearchKeywordLength.ToString(CultureInfo.InvariantCulture);
            txtSearchKeywordQuantity.Text = settings.SearchKeywordQuantity.ToString(CultureInfo.InvariantCulture);
        }

    }
}
