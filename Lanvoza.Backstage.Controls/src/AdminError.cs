/*
 * Shows an admin error page whose message comes from an integer ErrorId in the query string.
 * OnInit picks the skin file. AttachChildControls then finds litError and btnBak in that skin and,
 * on the first request only, fills litError from the "Errors" global resources. The back button
 * later redirects to a returnUrl query value when it passes a relative-URL check, and to the
 * formatted "admin_summary" URL otherwise.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI.WebControls;

    public class AdminError : AdminFramedTemplatedWebControl
    {
        private Literal litError;
        private IButton btnBak;

        protected override void OnInit(EventArgs e)
        {
            // Without a SkinName the built-in admin error skin is used, and the choice is made
            // before base.OnInit runs.
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Skin-AdminError.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            try
            {
                // Either control may be missing from the skin, so btnBak gets the click handler
                // only when ButtonManager.Create returns non-null.
                this.litError = (Literal) this.FindControl("litError");
                this.btnBak = ButtonManager.Create(this.FindControl("btnBak"));
                if (this.btnBak != null)
                {
                    this.btnBak.Click += new EventHandler(this.btnBak_Click);
                }
                // Postbacks, such as the back-button click, do not read ErrorId again.
                if (!base.Page.IsPostBack && (base.Page.Request.QueryString["ErrorId"] != null))
                {
                    // A value such as ErrorId=abc makes Convert.ToInt32 throw FormatException, and
                    // the empty catch absorbs it, so the page renders with litError left
                    // unchanged.
                    this.GetExceptionInfo(Convert.ToInt32(base.Page.Request.QueryString["ErrorId"].ToString(), CultureInfo.InvariantCulture));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each listed id maps to exactly one resource key, so ErrorId=13 shows
        /// IDS_AccessDenied_Error. Every other value, including 0 or a negative number, gets
        /// IDS_UnknownError_Error.
        /// </summary>
        private void GetExceptionInfo(int errorId)
        {
            if (errorId == 13)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_AccessDenied_Error");
            }
            else if (errorId == 1)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_CreateUser_Error");
            }
            else if (errorId == 3)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_DataProvider_Error");
            }
            else if (errorId == 4)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_EmailTemplateNotFound_Error");
            }
            else if (errorId == 5)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_EmailUnableToSend_Error");
            }
            else if (errorId == 15)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_ImageInvalid_Error");
            }
            else if (errorId == 2)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_InvalidXML_Error");
            }
            else if (errorId == 14)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_RequiredControls_Error");
            }
            else if (errorId == 6)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_ResourceNotFound_Error");
            }
            else if (errorId == 7)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_SiteUrlDataProvider_Error");
            }
            else if (errorId == 8)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_SkinNotFound_Error");
            }
            else if (errorId == 9)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_SkinNotSet_Error");
            }
            else if (errorId == 10)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_UnRegisteredSite_Error");
            }
            else if (errorId == 11)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_UserAccountInvalid_Error");
            }
            else if (errorId == 12)
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_UserLoginDisabled_Error");
            }
            else
            {
                this.litError.Text = (string) HttpContext.GetGlobalResourceObject("Errors", "IDS_UnknownError_Error");
            }
        }

        private static bool IsLocalUrl(string url)
        {
            return Uri.IsWellFormedUriString(url, UriKind.Relative) && !url.StartsWith("//", StringComparison.Ordinal) && !url.StartsWith("/\\", StringComparison.Ordinal) && !url.StartsWith("\\", StringComparison.Ordinal);
        }

        private void btnBak_Click(object sender, EventArgs e)
        {
            // Any non-empty returnUrl takes this branch and is used as-is only when IsLocalUrl
            // accepts it; otherwise the admin summary URL is used.
            if (!string.IsNullOrEmpty(base.Page.Request.QueryString["returnUrl"]))
            {
                string returnUrl = base.Page.Request.QueryString["returnUrl"];
                base.Page.Response.Redirect(IsLocalUrl(returnUrl) ? returnUrl : Globals.GetSiteUrls().UrlData.FormatUrl("admin_summary"));
            }
            else if (string.IsNullOrEmpty(base.Page.Request.QueryString["returnUrl"]) || (base.Page.Request.QueryString["returnUrl"] == base.Page.Request.UrlReferrer.ToString()))
            {
                // This runs when returnUrl is absent or empty, and the || stops at that first
                // test.
                base.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_summary"));
            }
        }
    }
}
