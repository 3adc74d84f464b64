/*
 * Shows a success page built from a skin template, with an HTML-encoded Message from the query
 * string and an optional back button. The button's target comes from the RequestPage query value,
 * which is stored in view state on the first request. It is stored only when BackMessage and
 * RequestPage are both non-empty. On click, the handler redirects to the stored link only if
 * IsLocalUrl accepts it, which allows relative paths and http or https URLs on the current host.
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
    public class ReferOk : Lanvoza.Web.Controls.TemplatedWebControl
	{
        private IButton btnBack;
        private Label lblMessage;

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
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-ReferOk.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            btnBack = ButtonManager.Create(FindControl("btnBack"));
            lblMessage = (Label)FindControl("lblMessage");
            // The title is added on every request, postbacks included, not only the first.
            PageTitle.AddSiteNameTitle((string)System.Web.HttpContext.GetGlobalResourceObject("ReferOk", "IDS_PageTitle"), HiContext.Current.Context);
            if (btnBack != null)
            {
                btnBack.Click += new EventHandler(btnBack_Click);
            }

            if (!Page.IsPostBack)
            {
                if (Page.Request.QueryString["Message"] != null && !string.IsNullOrEmpty(Page.Request.QueryString["Message"]))
                {
                    if (lblMessage != null)
                    {
                        lblMessage.Text = HttpUtility.HtmlEncode(Page.Request.QueryString["Message"]);
                    }
                }
                // BackMessage and RequestPage must both be non-empty; otherwise the button is
                // hidden and no link is stored.
                if (btnBack != null && Page.Request.QueryString["BackMessage"] != null && !string.IsNullOrEmpty(Page.Request.QueryString["BackMessage"]) && Page.Request.QueryString["RequestPage"] != null && !string.IsNullOrEmpty(Page.Request.QueryString["RequestPage"]))
                {                 
                    btnBack.Visible = true;
                    btnBack.Text = Page.Request.QueryString["BackMessage"];
                    // Stored so that btnBack_Click, which runs on a postback without the query
                    // string values, can still read the target.
                    ReferralLink = Page.Request.QueryString["RequestPage"];
                }
                else if (btnBack != null)
                {
                    btnBack.Visible = false;
                }
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // A link that is missing or rejected leaves the click with no effect and the page
            // simply reloads.
            if (!string.IsNullOrEmpty(ReferralLink) && IsLocalUrl(ReferralLink))
            {
                Page.Response.Redirect(ReferralLink);
            }
        }

        private bool IsLocalUrl(string url)
        {
            Uri uri;
            // Strings that cannot be parsed as a URI are rejected.
            if (!Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri))
                return false;
            if (uri.IsAbsoluteUri)
            {
                return (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                    && string.Equals(uri.Host, Page.Request.Url.Host, StringComparison.OrdinalIgnoreCase);
            }
            // Relative paths such as "/orders/list.aspx" pass, but "//host", "/\host" and "\host"
            // are rejected because browsers can read them as pointing to another host.
            return !(url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"));
        }

	}
}
