/*
 * Shows the page after a successful password recovery. It sets a title built from the
 * ForgotPassword resource plus the site name, and wires a single button that redirects the user to
 * the home page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 找回密码成功页面
    /// </summary>
    public class ForgotPasswordSuccess : TemplatedWebControl
    {
        #region private fields
        private Common_FindPassword_PasswordInfo lblMessage;

        private IButton ibtnOver;
        #endregion

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            // Uses the default success skin unless SkinName is supplied, and sets it before
            // base.OnInit is called.
            if (SkinName == null)
            {
                ExternalSkinFileName = "Skin-ForgotPasswordSuccess.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }
        #endregion

        #region Events
        protected override void AttachChildControls()
        {
            lblMessage = (Common_FindPassword_PasswordInfo)FindControl("txt_Common_FindPassword_PasswordInfo");

            ibtnOver = ButtonManager.Create(FindControl("btn_Common_FindPassword_OverButton"));

            // The title joins the IDS_PageTitle resource text and the configured SiteName with a
            // hyphen before passing it to AddSiteNameTitle.
            PageTitle.AddSiteNameTitle(((string)HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_PageTitle")) + "-" +  HiContext.Current.SiteSettings.SiteName, HiContext.Current.Context);

            ibtnOver.Click += new EventHandler(ibtnOver_Click);
        }

        private void ibtnOver_Click(object sender, EventArgs e)
        {

            // Redirects to the URL named "home" in the site URL data.
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("home"));
        }
        #endregion
    }

}
