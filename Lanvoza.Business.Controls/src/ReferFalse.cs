/*
 * Shows a failure page built from a skin template. The message and the back button's caption come
 * from the query string, and the button's target is the referring URL. OnLoad stores the referrer
 * in view state on the first request, and AttachChildControls wires the button and sets what is
 * shown, also only on the first request. The click handler then redirects to the stored link. The
 * button is hidden unless there is both a referrer and a non-empty BackMessage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
    public class ReferFalse : Lanvoza.Web.Controls.TemplatedWebControl
	{
        private IButton btnBack;
        private Label lblMessage;

        /// <summary>
        /// Kept in view state so the referrer read on the first request is still there when the
        /// button's click posts back.
        /// </summary>
        protected string ReferralLink
        {
            get
            {
                return ViewState["ReferralLink"] as string;
            }
            set
            {
                this.ViewState["ReferralLink"] = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // Uses the default skin file when no SkinName is given; it is set before base.OnInit
            // runs.
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-ReferFalse.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // On a postback the referrer would normally be this page itself, so only the first
            // request's referrer is captured.
            if (!Page.IsPostBack)
            {
                Uri previousUri = Context.Request.UrlReferrer;
                if (previousUri != null)
                    ReferralLink = previousUri.ToString();
            }
        }

        protected override void AttachChildControls()
        {
            // Either control may be missing from the skin, so each later use is checked for null.
            btnBack = ButtonManager.Create(FindControl("btnBack"));
            lblMessage = (Label)FindControl("lblMessage");
            if (btnBack != null)
            {
                btnBack.Click += new EventHandler(btnBack_Click);
            }

            if (!Page.IsPostBack)
            {
                PageTitle.AddSiteNameTitle((string)System.Web.HttpContext.GetGlobalResourceObject("ReferFalse", "IDS_PageTitle"), HiContext.Current.Context);
                if (Page.Request.QueryString["Message"] != null && !string.IsNullOrEmpty(Page.Request.QueryString["Message"]))
                {
                    if (lblMessage != null)
                    {
                        lblMessage.Text = HttpUtility.HtmlEncode(Page.Request.QueryString["Message"]);
                    }
                }
                // Example: with a referrer and ?BackMessage=Return, the button shows "Return"; an
                // empty BackMessage or no referrer hides it.
                if (!string.IsNullOrEmpty(ReferralLink) && btnBack != null)
                {
                    if (Page.Request.QueryString["BackMessage"] != null && !string.IsNullOrEmpty(Page.Request.QueryString["BackMessage"]))
                    {
                        btnBack.Visible = true;
                        btnBack.Text = Page.Request.QueryString["BackMessage"];
                    }
                    else
                    {
                        btnBack.Visible = false;
                    }
                }
                else if (btnBack != null)
                {
                    btnBack.Visible = false;
                }
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Does nothing when no referrer was captured.
            if (!string.IsNullOrEmpty(ReferralLink))
            {
                Page.Response.Redirect(ReferralLink);
            }
        }

	}
}
