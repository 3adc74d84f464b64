/*
 * First step of sending a message: the administrator enters a title and content, which are checked
 * for byte length and then passed in the query string to the user-selection page. That page can
 * redirect back with the same two values, so Title and Content read them from the query string and
 * fill the text boxes on first load. Line breaks are replaced with "~" and single quotes are
 * removed before the values are URL-encoded.
 */
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.SendMessage)]
    public class SendMessage : AdminFramedTemplatedWebControl
    {
        private TextBox txtTitle;
        private TextBox txtContent;
        private IButton btnRefer;

        protected override void AttachChildControls()
        {
            txtTitle = (TextBox)this.FindControl("txtTitle");
            txtContent = (TextBox)this.FindControl("txtContent");
            btnRefer = ButtonManager.Create(this.FindControl("btnRefer"));

            btnRefer.Click += new EventHandler(btnRefer_Click);
            // The boxes are filled only on first load, so text typed before a postback is not
            // overwritten by query-string values.
            if (!Page.IsPostBack)
            {
                txtTitle.Text = Title;
                txtContent.Text = Content;
            }
        }

        private void btnRefer_Click(object sender, EventArgs e)
        {
            // Limits are in bytes of Encoding.Default, the system's ANSI code page, so multi-byte
            // characters count more than once: in a two-byte code page, 50 such characters make
            // 100 bytes and pass, while 51 fail.
            if (Encoding.Default.GetByteCount(txtTitle.Text) > 100)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("SendMessage", "IDS_ErrorMessage_Title"), false);
                return;
            }
            if (Encoding.Default.GetByteCount(txtContent.Text) > 3000)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("SendMessage", "IDS_ErrorMessage_Content"), false);
                return;
            }
            // The selection page removes "~" again when it builds the messages, so line breaks are
            // dropped rather than restored.
            Page.Response.Redirect(Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("admin_SendMessageSelectUser", new object[] { Page.Server.UrlEncode(txtTitle.Text.Replace("\r\n","~").Replace("'", "")), Page.Server.UrlEncode(txtContent.Text.Replace("\r\n", "~").Replace("'", "")) }));
        }

        /// <summary>
        /// Returns the query-string value, or the empty string when it is absent, so callers never
        /// get null.
        /// </summary>
        public string Title
        {
            get
            {
                if (!string.IsNullOrEmpty(Page.Request.QueryString["Title"]))
                {
                    return Page.Request.QueryString["Title"];
                }
                return string.Empty;
            }
        }

        public string Content
        {
            get
            {
                if (!string.IsNullOrEmpty(Page.Request.QueryString["Content"]))
                {
                    return Page.Request.QueryString["Content"];
                }
                return string.Empty;
            }
        }
    }
}
