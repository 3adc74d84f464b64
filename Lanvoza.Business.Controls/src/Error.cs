/*
 * Shows an error message chosen by the numeric ErrorId in the query string, plus a back button
 * that redirects. The skin supplies a Literal named litError and a button named btnBak.
 * AttachChildControls finds both, wires the button, and on the first request fills the literal
 * through GetExceptionInfo. The back button goes to returnUrl when IsLocalUrl accepts it, and
 * otherwise to the site home page.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 错误显示控件
    /// </summary>
    [ParseChildren(true)]
    public class Error : TemplatedWebControl
    {
        
        #region private fields
        private Literal litError;

        private IButton btnBak;
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs"/>。</param>
        protected override void OnInit(EventArgs e)
        {
            // Without a SkinName, Skin-Error.ascx is loaded.
            if (SkinName == null)
            {
                ExternalSkinFileName = "Skin-Error.ascx";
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
            try
            {
                litError = (Literal)FindControl("litError");

                // ButtonManager.Create wraps the control the skin names btnBak. The Click handler
                // is attached only when a wrapper comes back.
                btnBak = ButtonManager.Create(FindControl("btnBak"));
                if (btnBak != null)
                    btnBak.Click += new EventHandler(btnBak_Click);
                // The message is set only on the first request. On postback the literal keeps its
                // text through view state.
                if (!Page.IsPostBack)
                {
                    // ErrorId is parsed with the invariant culture. A non-numeric value throws
                    // FormatException, which the empty catch absorbs, so the skin's own text
                    // stays.
                    if (Page.Request.QueryString["ErrorId"] != null)
                        GetExceptionInfo(Convert.ToInt32(Page.Request.QueryString["ErrorId"].ToString(), CultureInfo.InvariantCulture));
                }
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Each listed HiErrorCode maps to its own key in the Errors global resource. Any other
        /// number falls to IDS_UnknownError_Error. litError must have been found, or the assignment
        /// throws inside the try in AttachChildControls.
        /// </summary>
        private void GetExceptionInfo(int errorId)
        {
            switch (errorId)
            {
                case (int)HiErrorCode.AccessDeniedError:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_AccessDenied_Error");
                    break;

                case (int)HiErrorCode.CreateUserError:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_CreateUser_Error");
                    break;

                case (int)HiErrorCode.DataProviderError:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_DataProvider_Error");
                    break;

                case (int)HiErrorCode.EmailTemplateNotFound:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_EmailTemplateNotFound_Error");
                    break;

                case (int)HiErrorCode.EmailUnableToSend:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_EmailUnableToSend_Error");
                    break;

                case (int)HiErrorCode.ImageInvalid:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_ImageInvalid_Error");
                    break;

                case (int)HiErrorCode.InvalidXml:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_InvalidXML_Error");
                    break;

                case (int)HiErrorCode.RequiredControlsError:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_RequiredControls_Error");
                    break;

                case (int)HiErrorCode.ResourceNotFound:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_ResourceNotFound_Error");
                    break;

                case (int)HiErrorCode.SiteUrlDataProviderError:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_SiteUrlDataProvider_Error");
                    break;

                case (int)HiErrorCode.SkinNotFound:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_SkinNotFound_Error");
                    break;

                case (int)HiErrorCode.SkinNotSet:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_SkinNotSet_Error");
                    break;

                case (int)HiErrorCode.UnRegisteredSite:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_UnRegisteredSite_Error");
                    break;

                case (int)HiErrorCode.UserAccountInvalid:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_UserAccountInvalid_Error");
                    break;

                case (int)HiErrorCode.UserLoginDisabled:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_UserLoginDisabled_Error");
                    break;
                default:
                    litError.Text = (string)HttpContext.GetGlobalResourceObject("Errors", "IDS_UnknownError_Error");
                    break;
            }
        }

        /// <summary>
        /// A non-empty returnUrl is followed only if IsLocalUrl accepts it. Otherwise, and when
        /// returnUrl is missing, the user is sent to the home page.
        /// </summary>
        private void btnBak_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Page.Request.QueryString["returnUrl"]))
            {
                Page.Response.Redirect(IsLocalUrl(Page.Request.QueryString["returnUrl"]) ? Page.Request.QueryString["returnUrl"] : Globals.GetSiteUrls().Home);
            }
            else if (string.IsNullOrEmpty(Page.Request.QueryString["returnUrl"]) || Page.Request.QueryString["returnUrl"] == Page.Request.UrlReferrer.ToString())
            {

                Page.Response.Redirect(Globals.GetSiteUrls().Home);
            }
        }

        /// <summary>
        /// Accepts only relative URLs that do not open with two slashes or backslashes in any mix.
        /// "/cart/view" passes, while "//host/x" and "/\host" fail.
        /// </summary>
        private static bool IsLocalUrl(string url)
        {
            if (!Uri.IsWellFormedUriString(url, UriKind.Relative))
                return false;
            // A URL starting with "//" is a network-path reference that names a host, so these
            // two-character openings are rejected even though they parse as relative.
            return !(url.Length > 1 && (url[0] == '/' || url[0] == '\\') && (url[1] == '/' || url[1] == '\\'));
        }
        #endregion
    }
}
