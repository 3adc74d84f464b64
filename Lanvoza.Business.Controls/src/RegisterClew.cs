/*
 * Fills the page shown after registration; Register's click handler redirects to the URL built
 * from "RegisterClew" once a member is created. OnInit chooses the skin file. AttachChildControls
 * looks up three optional labels and sets the page title on every request. On first load only, it
 * picks a status text and a message text from the "RegisterClew" resources according to the site's
 * account activation mode, then writes the site name.
 */
namespace Lanvoza.Business.Controls
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.Common;
    using Lanvoza.SystemServices;



    [ParseChildren(true)]
    public class RegisterClew : TemplatedWebControl
    {
        /// <summary>
        /// Read once when the control is constructed; the mode checks below go through this field,
        /// while the page title and the site name read HiContext.Current directly.
        /// </summary>
        private HiContext hiContext = HiContext.Current;
        //静态文本控件
        private Label lblWriteInfo;
        private Label lblUserName;
        private Label lblMessage;

        /// <summary>
        /// ExternalSkinFileName must be assigned before base.OnInit runs; a custom SkinName file
        /// has to carry the label ids looked up in AttachChildControls.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-RegisterClew.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Each lookup gives null when the skin lacks that id, and the null checks below let
            // any label be left out, though lblWriteInfo gates the other two.
            this.lblWriteInfo = (Label)FindControl("lblWriteInfo");
            this.lblUserName = (Label)FindControl("lblUserName");
            this.lblMessage = (Label)FindControl("lblMessage");

            //页面标题
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("RegisterClew", "IDS_PageTitle"), HiContext.Current.Context);

            // Everything depends on lblWriteInfo: if the skin lacks it, lblMessage and lblUserName
            // stay unset as well. The labels are filled on first load only.
            if (!Page.IsPostBack && (lblWriteInfo != null))
            {
                // A mode other than Auto, Manual or EmailAuto sets neither text.
                if (hiContext.SiteSettings.AccountActivation == AccountActivation.Auto)
                {
                    if (lblWriteInfo != null)
                    {
                        lblWriteInfo.Text = (string)HttpContext.GetGlobalResourceObject("RegisterClew", "IDS_Label_Auto");
                    }
                    // lblMessage is tested on its own, so a skin may show the short status text
                    // without the longer message.
                    if (lblMessage != null)
                    {
                        lblMessage.Text = (string)HttpContext.GetGlobalResourceObject("RegisterClew", "IDS_Label_messageAuto");
                    }
                }
                else if (hiContext.SiteSettings.AccountActivation == AccountActivation.Manual)
                {
                    if (lblWriteInfo != null)
                    {
                        lblWriteInfo.Text = (string)HttpContext.GetGlobalResourceObject("RegisterClew", "IDS_Label_Auditing");
                    }
                    if (lblMessage != null)
                    {
                        lblMessage.Text = (string)HttpContext.GetGlobalResourceObject("RegisterClew", "IDS_Label_messageAuditing");
                    }
                }
                else if (hiContext.SiteSettings.AccountActivation == AccountActivation.EmailAuto)
                {
                    if (lblWriteInfo != null)
                    {
                        lblWriteInfo.Text = (string)HttpContext.GetGlobalResourceObject("RegisterClew", "IDS_Label_Email");
                    }
                    if (lblMessage != null)
                    {
                        lblMessage.Text = (string)HttpContext.GetGlobalResourceObject("RegisterClew", "IDS_Label_messageEmail");
                    }
                }
                if (lblUserName != null)
                {
                    // lblUserName shows the site name, not the member's name.
                    lblUserName.Text = HiContext.Current.SiteSettings.SiteName;
                }
            }
        }
    }
}
