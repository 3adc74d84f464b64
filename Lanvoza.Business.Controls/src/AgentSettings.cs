/*
 * Lets the signed-in agent edit their site name, description, logo image and footer HTML.
 * ShowAgentMessage reloads the agent record and fills the form. It runs on the first request and
 * again after each save or logo delete, so the form always shows what was stored. Text fields are
 * HTML-encoded when saved and decoded when shown, and script tags are stripped from the footer
 * before it is stored.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.Common;
using FredCK.FCKeditorV2;

namespace Lanvoza.Business.Controls
{
    public class AgentSettings : AgentTemplatedWebControl
    {
        private TextBox txtSiteName;
        private TextBox txtSiteDescription;
        private Common_Image imgLogo;
        private FileUpload fileUpload;
        private FCKeditor fkFooter;

        private IButton btnChangeSiteSet;
        private IButton btnDeleteLogo;


        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Agent/Skin-AgentSettings.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.txtSiteName = (TextBox)this.FindControl("txtSiteName");
            this.txtSiteDescription = (TextBox)this.FindControl("txtSiteDescription");
            this.imgLogo = (Common_Image)this.FindControl("imgLogo");
            this.fileUpload = (System.Web.UI.WebControls.FileUpload)this.FindControl("fileUpload");
            this.fkFooter = (FCKeditor)this.FindControl("fkFooter");
            this.btnChangeSiteSet = ButtonManager.Create(this.FindControl("btnChangeSiteSet"));
            this.btnDeleteLogo = ButtonManager.Create(this.FindControl("btnDeleteLogo"));
            // Both buttons are optional; a handler is attached only if the skin supplies that
            // button.
            if (this.btnChangeSiteSet != null)
            {
                this.btnChangeSiteSet.Click += new EventHandler(btnChangeSiteSet_Click);
            }
            if (this.btnDeleteLogo != null)
            {
                this.btnDeleteLogo.Click += new EventHandler(btnDeleteLogo_Click);
            }
            if (!this.Page.IsPostBack)
            {
                ShowAgentMessage();
            }
        }

        private void btnDeleteLogo_Click(object sender, EventArgs e)
        {
            UserAgent user = Users.GetUserAgent(HiContext.Current.User.UserId);
            // Any exception from deleting the image file is swallowed, so the logo URL is still
            // cleared in the record even when the delete fails.
            try
            {
                HiUploader.DeleteImage(user.LogoUrl);
            }
            catch { }
            user.LogoUrl = string.Empty;
            Users.UpdateUserAgent(user);
            Users.UpdateUserAgent(user);
            ShowAgentMessage();
        }

        private void btnChangeSiteSet_Click(object sender, EventArgs e)
        {
            UserAgent user = Users.GetUserAgent(HiContext.Current.User.UserId);
            // Encoding here pairs with the HtmlDecode in ShowAgentMessage, so text survives the
            // round trip: "A&B" is stored as "A&amp;B" and shown again as "A&B".
            user.SiteName = Globals.HtmlEncode(txtSiteName.Text.Trim());
            user.SiteDescription = Globals.HtmlEncode(txtSiteDescription.Text.Trim());
            if (!string.IsNullOrEmpty(user.LogoUrl))
            {
                this.ViewState["logoUrl"] = user.LogoUrl;
            }

            // The logo is replaced only when a non-empty file arrives whose content type starts
            // with "image/", compared case-insensitively. Otherwise LogoUrl keeps its current
            // value.
            if (fileUpload.PostedFile.ContentLength > 0 && fileUpload.PostedFile.ContentType.ToLower(System.Globalization.CultureInfo.InvariantCulture).StartsWith("image/"))
            {
                try
                {
                    user.LogoUrl = HiUploader.UploadImage(fileUpload.PostedFile);
                }
                catch (UploadImageException)
                {
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentSettings", "IDS_Save_Success"), false);
                    return;
                }
            }
            // Script tags are stripped from the editor's HTML before it is stored, and the stored
            // value goes back into the editor as it is.
            user.Footer = Globals.StripScriptTags(this.fkFooter.Value);
            Users.UpdateUserAgent(user);
            ShowAgentMessage();
        }

        /// <summary>
        /// Always reads the agent record fresh from the store rather than reusing the one a handler
        /// has just changed.
        /// </summary>
        private void ShowAgentMessage()
        {
            UserAgent user = Users.GetUserAgent(HiContext.Current.User.UserId);
            txtSiteName.Text = Globals.HtmlDecode(user.SiteName);
            this.txtSiteDescription.Text = Globals.HtmlDecode(user.SiteDescription);
            imgLogo.ImageUrl = user.LogoUrl;
            this.fkFooter.Value = user.Footer;
        }

        
    }
}
