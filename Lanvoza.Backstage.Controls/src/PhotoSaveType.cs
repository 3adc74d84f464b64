/*
 * Admin control that edits the site's upload settings: the maximum upload size, where uploads are
 * saved and, for local or FTP saving, the image URL prefix and FTP connection details.
 * GetSiteContent fills the form from the current SiteSettings on the first load. ShowControls
 * shows or hides the FTP and prefix table rows for the selected save type, both at that point and
 * whenever the drop-down selection changes. btnChangeSiteSet_Click writes the form back into
 * SiteSettings and saves it through SiteSettingsManager.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    [AdministerCheck(true), ParseChildren(true)]
    public class PhotoSaveType : AdminFramedTemplatedWebControl
    {
        private Button btnChangeSiteSet;
        private UploadSaveTypeDropDownList dropUploadSaveType;
        private HtmlTableRow trFtpHomePath;
        private HtmlTableRow trFtpServer;
        private HtmlTableRow trFtpServerPassword;
        private HtmlTableRow trFtpServerPassword2;
        private HtmlTableRow trFtpServerUserName;
        private HtmlTableRow trImageUrlPrefix;
        private TextBox txtFtpHomePath;
        private TextBox txtFtpServer;
        private TextBox txtFtpServerPassword;
        private TextBox txtFtpServerPassword2;
        private TextBox txtFtpServerUserName;
        private TextBox txtImageUrlPrefix;
        private TextBox txtMaxUploadSize;

        private void btnChangeSiteSet_Click(object sender, EventArgs e)
        {
            // Nothing is saved unless every validator on the page passes.
            if (base.Page.IsValid)
            {
                SiteSettings siteSettings = HiContext.Current.SiteSettings;
                // The box holds kilobytes, and the value is stored multiplied by 1024, so 200
                // becomes 204800.
                siteSettings.MaxUploadSize = Globals.SafeInt(this.txtMaxUploadSize.Text.Trim(), 120) * 0x400;
                siteSettings.UploadSaveType = this.dropUploadSaveType.SelectedValue;
                // The prefix and FTP fields are written only for Local or FTP; for any other save
                // type the stored values stay as they were.
                if ((this.dropUploadSaveType.SelectedValue == UploadSaveType.Local) || (this.dropUploadSaveType.SelectedValue == UploadSaveType.FTP))
                {
                    if (this.dropUploadSaveType.SelectedValue == UploadSaveType.FTP)
                    {
                        siteSettings.FtpUsername = this.txtFtpServerUserName.Text.Trim();
                        // A password mismatch returns before SiteSettingsManager.Save, so that
                        // submit saves nothing.
                        if (this.txtFtpServerPassword.Text != this.txtFtpServerPassword2.Text)
                        {
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PhotoSaveType", "IDS_Invalid_FtpServerPassword_NotComp"), false);
                            return;
                        }
                        // Stored encrypted. An empty password keeps the stored one, so the other
                        // settings can be saved without retyping it.
                        if (!string.IsNullOrEmpty(this.txtFtpServerPassword2.Text))
                        {
                            siteSettings.FtpPassword = Cryptographer.EncryptSymmetric(this.txtFtpServerPassword2.Text);
                        }
                        siteSettings.FtpServer = this.txtFtpServer.Text.Trim();
                        siteSettings.FtpHomePath = this.txtFtpHomePath.Text.Trim();
                    }
                    siteSettings.ImageUrlPrefix = this.txtImageUrlPrefix.Text.Trim();
                    // Leading slashes are stripped and one trailing slash is added to a non-empty
                    // prefix, so //img/upload becomes img/upload/, while an empty prefix stays
                    // empty.
                    while (siteSettings.ImageUrlPrefix.StartsWith("/"))
                    {
                        siteSettings.ImageUrlPrefix = siteSettings.ImageUrlPrefix.Substring(1);
                    }
                    if (!string.IsNullOrEmpty(siteSettings.ImageUrlPrefix) && !siteSettings.ImageUrlPrefix.EndsWith("/"))
                    {
                        siteSettings.ImageUrlPrefix = siteSettings.ImageUrlPrefix + @"/";
                    }
                }
                SiteSettingsManager.Save(siteSettings);
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PhotoSaveType", "IDS_btnChangeSiteSet_Click_Ok_Msg"), true);
            }
        }

        protected override void AttachChildControls()
        {
            this.trFtpServerUserName = (HtmlTableRow) this.FindControl("trFtpServerUserName");
            this.trFtpServerPassword = (HtmlTableRow) this.FindControl("trFtpServerPassword");
            this.trFtpServerPassword2 = (HtmlTableRow) this.FindControl("trFtpServerPassword2");
            this.trFtpServer = (HtmlTableRow) this.FindControl("trFtpServer");
            this.trFtpHomePath = (HtmlTableRow) this.FindControl("trFtpHomePath");
            this.trImageUrlPrefix = (HtmlTableRow) this.FindControl("trImageUrlPrefix");
            this.txtMaxUploadSize = (TextBox) this.FindControl("txtMaxUploadSize");
            this.dropUploadSaveType = (UploadSaveTypeDropDownList) this.FindControl("dropUploadSaveType");
            this.txtFtpServerUserName = (TextBox) this.FindControl("txtFtpServerUserName");
            this.txtFtpServerPassword = (TextBox) this.FindControl("txtFtpServerPassword");
            this.txtFtpServerPassword2 = (TextBox) this.FindControl("txtFtpServerPassword2");
            this.txtFtpServer = (TextBox) this.FindControl("txtFtpServer");
            this.txtFtpHomePath = (TextBox) this.FindControl("txtFtpHomePath");
            this.txtImageUrlPrefix = (TextBox) this.FindControl("txtImageUrlPrefix");
            this.btnChangeSiteSet = (Button) this.FindControl("btnChangeSiteSet");
            // Puts the browser focus on the save-type drop-down when the page renders.
            this.dropUploadSaveType.Focus();
            if (this.btnChangeSiteSet != null)
            {
                this.btnChangeSiteSet.Click += new EventHandler(this.btnChangeSiteSet_Click);
            }
            if (this.dropUploadSaveType != null)
            {
                // Runs on the postback that reports a new selection, so the visible rows follow
                // the chosen type.
                this.dropUploadSaveType.SelectedIndexChanged += new EventHandler(this.dropUploadSaveType_SelectedIndexChanged);
            }
            if (!base.Page.IsPostBack)
            {
                // The form is filled only on the first request, so a postback keeps what the user
                // typed.
                this.GetSiteContent();
            }
        }

        private void dropUploadSaveType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ShowControls();
        }

        public void GetSiteContent()
        {
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            // Integer division turns the stored bytes back into kilobytes, so 204800 shows as 200
            // and any remainder is dropped.
            this.txtMaxUploadSize.Text = (siteSettings.MaxUploadSize / 0x400).ToString(CultureInfo.InvariantCulture);
            this.dropUploadSaveType.SelectedValue = siteSettings.UploadSaveType;
            // ShowControls runs after the drop-down holds the stored type, so the rows shown match
            // it.
            this.ShowControls();
            this.txtFtpServerUserName.Text = siteSettings.FtpUsername;
            // The password boxes stay empty, so the stored password is not sent to the browser and
            // an unchanged submit passes the match check and keeps it.
            this.txtFtpServer.Text = siteSettings.FtpServer;
            this.txtFtpHomePath.Text = siteSettings.FtpHomePath;
            this.txtImageUrlPrefix.Text = siteSettings.ImageUrlPrefix;
        }

        protected override void OnInit(EventArgs e)
        {
            // A skin named by the page replaces the default skin path, and the path is set before
            // base.OnInit is called.
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-PhotoSaveType.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        private void ShowControls()
        {
            // FTP shows all six rows, Local shows only the image prefix row, and any other type
            // hides all of them.
            if (this.dropUploadSaveType.SelectedValue == UploadSaveType.FTP)
            {
                this.trFtpServerUserName.Visible = true;
                this.trFtpHomePath.Visible = true;
                this.trFtpServerPassword.Visible = true;
                this.trFtpServerPassword2.Visible = true;
                this.trImageUrlPrefix.Visible = true;
                this.trFtpServer.Visible = true;
            }
            else if (this.dropUploadSaveType.SelectedValue == UploadSaveType.Local)
            {
                this.trImageUrlPrefix.Visible = true;
                this.trFtpServerUserName.Visible = false;
                this.trFtpHomePath.Visible = false;
                this.trFtpServerPassword.Visible = false;
                this.trFtpServerPassword2.Visible = false;
                this.trFtpServer.Visible = false;
            }
            else
            {
                this.trImageUrlPrefix.Visible = false;
                this.trFtpServerUserName.Visible = false;
                this.trFtpHomePath.Visible = false;
                this.trFtpServerPassword.Visible = false;
                this.trFtpServerPassword2.Visible = false;
                this.trFtpServer.Visible = false;
            }
        }
    }
}
