/*
 * Edits one email template, chosen by the emailType query value, and saves it through
 * Lanvoza.Messages.Emails. On the first request the template's type, priority, subject and body
 * fill the form, and two description texts are looked up from global resources by a key built from
 * the type. Saving builds a fresh EmailTemplate from the form and the query value rather than
 * changing a loaded one. That means the emailType value must still be on the URL when the button
 * posts back. Text fields are HTML-encoded on save and decoded on load. Script tags are stripped
 * from the body.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FredCK.FCKeditorV2;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{

    [ParseChildren(true)]
    [PrivilegeCheck(Resource.EditMailContentType)]
    public class EditEmailTemplet : AdminFramedTemplatedWebControl
    {

        private EmailTypeLabel litEmailType;
        private MailPriorityRadioButtonList priority;
        private Literal litTagDescription;
        private Literal litEmailDescription;
        private TextBox txtEmailSubject;
        private FCKeditor fcContent;
        private IButton btnSaveEmailTemplet;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-EditEmailTemplet.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Reads the query string on every access, so the load and the save each use the value of
        /// the current request.
        /// </summary>
        private string GetEmailType
        {
            get { return this.Page.Request.QueryString["emailType"];}
        }

        protected override void AttachChildControls()
        {
            this.litEmailType = (EmailTypeLabel)this.FindControl("litEmailType");
            this.priority = (MailPriorityRadioButtonList)this.FindControl("priority");
            this.litTagDescription = (Literal)this.FindControl("litTagDescription");
            this.litEmailDescription = (Literal)this.FindControl("litEmailDescription");
            this.txtEmailSubject = (TextBox)this.FindControl("txtEmailSubject");
            this.fcContent = (FCKeditor)this.FindControl("fcContent");
            this.btnSaveEmailTemplet = ButtonManager.Create(this.FindControl("btnSaveEmailTemplet"));
            // The click is wired on every request, while the form is filled only on the first.
            this.btnSaveEmailTemplet.Click += new EventHandler(btnSaveEmailTemplet_Click);

            if (!Page.IsPostBack)
            {

                // A missing or empty type sends the browser back to the template list, so
                // GetEmailTemplet is never called with an empty key.
                if (String.IsNullOrEmpty(GetEmailType))
                {
                    HttpContext.Current.Response.Redirect(Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("admin_EmailTemplets"));
                    return;
                }
                EmailTemplate emailTempletInfo = Lanvoza.Messages.Emails.GetEmailTemplet(GetEmailType);

                this.litEmailType.EmailTypes = Globals.HtmlDecode(emailTempletInfo.EmailType);
                this.priority.SelectedValue = emailTempletInfo.Priority;
                // The resource key includes the type. For emailType=Welcome the keys are
                // IDS_EmailTypeLabel_Welcome_TagDesc and IDS_EmailTypeLabel_Welcome_EmailDesc.
                this.litTagDescription.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_EmailTypeLabel_" + GetEmailType + "_TagDesc");
                this.litEmailDescription.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_EmailTypeLabel_" + GetEmailType + "_EmailDesc");
                // The subject is stored HTML-encoded (see the save handler), so it is decoded here
                // for plain editing. The body goes to the editor as stored.
                this.txtEmailSubject.Text = Lanvoza.SystemServices.Globals.HtmlDecode(emailTempletInfo.Subject);
                this.fcContent.Value = emailTempletInfo.Body;
            }

        }

        private void btnSaveEmailTemplet_Click(object sender, EventArgs e)
        {
            // A new object is filled from the form instead of reloading the stored template. Every
            // field the save writes comes from the controls or the query string.
            EmailTemplate emailTempletInfo = new EmailTemplate();

            emailTempletInfo.EmailType = this.GetEmailType;
            emailTempletInfo.Priority = this.priority.SelectedValue;
            emailTempletInfo.TagDescription = Globals.HtmlEncode(this.litTagDescription.Text.Trim());
            emailTempletInfo.EmailDescription = Globals.HtmlEncode(this.litEmailDescription.Text.Trim());
            // The subject is encoded, matching the HtmlDecode on load, so a round trip of "A & B"
            // is stored as "A &amp; B" and shown again as "A & B".
            emailTempletInfo.Subject = Globals.HtmlEncode(this.txtEmailSubject.Text);
            // The editor's HTML is kept, but script tags are removed from it before saving.
            emailTempletInfo.Body = Lanvoza.SystemServices.Globals.StripScriptTags(this.fcContent.Value.ToString());
            Lanvoza.Messages.Emails.SaveEmailTemplet(emailTempletInfo);
            // The success text is shown whenever SaveEmailTemplet returns without throwing,
            // because no status value is checked.
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditEmailTemplet", "IDS_SaveEmailTemplet_Success"), true);

        }

    }
}
