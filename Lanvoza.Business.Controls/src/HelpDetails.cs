/*
 * Shows one help article chosen by the helpId query value, with buttons that go to the previous
 * and next help in the same category. OnInit picks the skin, and AttachChildControls then finds
 * the skin's controls and wires the buttons. On the first request only, it fills in the article
 * and decides which neighbour buttons are shown. The neighbour ids are kept in ViewState so the
 * click handlers, which run on a later postback, can redirect to that article's HelpDetails URL.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.API.Payment;
using Lanvoza.Web.Validator;

namespace Lanvoza.Business.Controls
{
    [System.Web.UI.ParseChildren(true)]
    public class HelpDetails : TemplatedWebControl
    {
        private Common_Help_Title litHelpTitle;
        private Common_Help_Description litHelpDescription;
        private Common_Help_Content litHelpContent;
        private Common_Help_Time litHelpAddedDate;

        /// <summary>
        /// Both buttons and both labels may be absent from the skin, and every use below checks
        /// them for null. The four help literals are used without a check once an article is found.
        /// </summary>
        private IButton btnFront;
        private IButton btnNext;
        private Label lblFront, lblNext;
        protected override void OnInit(EventArgs e)
        {
            // A skin file named on the control takes precedence; otherwise the default skin file
            // is used. The name is assigned before base.OnInit is called.
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-HelpDetails.ascx";

            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            litHelpAddedDate = (Common_Help_Time)this.FindControl("lit_Common_Help_Time");
            litHelpDescription = (Common_Help_Description)this.FindControl("lit_Common_Help_Description");
            litHelpContent = (Common_Help_Content)this.FindControl("lit_Common_Help_Content");
            litHelpTitle = (Common_Help_Title)this.FindControl("lit_Common_Help_Title");
            btnFront = ButtonManager.Create(this.FindControl("btnFront"));
            btnNext = ButtonManager.Create(this.FindControl("btnNext"));
            lblFront = (Label)this.FindControl("lblFront");
            lblNext = (Label)this.FindControl("lblNext");

            // Handlers are attached on every request, postbacks included, because a Click is only
            // delivered to a handler that is attached during the postback that raises it.
            if (btnFront != null)
                btnFront.Click += new EventHandler(btnFront_Click);
            if (btnNext != null)
                btnNext.Click += new EventHandler(btnNext_Click);

            // The article is loaded only on the first request. A non-numeric helpId becomes 0
            // through SafeInt. If no help is returned, the controls keep whatever the skin gives
            // them.
            if (!Page.IsPostBack && Page.Request.QueryString["helpId"] != null)
            {
                int helpId = Globals.SafeInt(Page.Request.QueryString["helpId"], 0);
                HelpInfo help = Article.GetHelp(helpId);
                if (help != null)
                {
                    litHelpTitle.Text = help.Title;
                    litHelpDescription.Text = help.Description;
                    litHelpContent.Text = help.Content;
                    litHelpAddedDate.AddedDate = help.AddedDate;
                    HelpInfo frontHelp = Article.GetFrontHelp(helpId,help.CategoryId);
                    // A previous help counts only if it exists and has a positive HelpId. Its id
                    // is stored as a string under "Front" for btnFront_Click. Otherwise the button
                    // and label are hidden, so no click can arrive without a stored id.
                    if (btnFront != null && frontHelp != null && frontHelp.HelpId>0)
                    {
                        btnFront.Visible = true;
                        btnFront.Text = frontHelp.Title;
                        if(lblFront!=null)
                             lblFront.Visible = true;
                        ViewState["Front"] = frontHelp.HelpId.ToString();
                    }
                    else
                    {
                        if (btnFront != null)
                            btnFront.Visible = false;
                        if (lblFront != null)
                            lblFront.Visible = false;
                    }
                    // The following help uses the same rule, and its id is stored under "Next".
                    HelpInfo nextHelp = Article.GetNextHelp(helpId,help.CategoryId);
                    if (btnNext != null && nextHelp != null && nextHelp.HelpId>0)
                    {
                        btnNext.Visible = true;
                        btnNext.Text = nextHelp.Title;
                        if (lblNext != null)
                            lblNext.Visible = true;
                        ViewState["Next"] = nextHelp.HelpId.ToString();
                    }
                    else
                    {
                        if (btnNext != null)
                            btnNext.Visible = false;
                        if (lblNext != null)
                            lblNext.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Formats the HelpDetails URL from the id stored on the first request and redirects to it.
        /// btnNext_Click follows the same path and reads the "Next" key instead.
        /// </summary>
        private void btnFront_Click(object sender, EventArgs e)
        {
            var urlData = Globals.GetSiteUrls().UrlData;
            var url = urlData.FormatUrl("HelpDetails", (string)ViewState["Front"]);
            this.Page.Response.Redirect(url);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            var urlData = Globals.GetSiteUrls().UrlData;
            var url = urlData.FormatUrl("HelpDetails", (string)ViewState["Next"]);
            this.Page.Response.Redirect(url);
        }

    }
}
