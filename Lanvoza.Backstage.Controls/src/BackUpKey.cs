/*
 * Lets an administrator download the site's protection key as a password-protected archive. The
 * key file at the site root is read through KeyManager with the CurrentUser data protection scope,
 * then archived into memory under the typed password. The archive is written to the response as an
 * attachment named after the site. The response is ended after writing, so no page markup follows
 * the file.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Practices.EnterpriseLibrary.Security.Cryptography;
using System.Web;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [AdministerCheck(true)]
    public class BackUpKey : AdminFramedTemplatedWebControl
    {
        const string KEYFILE = "lanvoza.key";
        
        private TextBox txtBackupPassWord;
        private IButton btnBackupOK;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                ExternalSkinFileName = "Admin/Shop/Skin-BackUpKey.ascx";
            }
            else
            {
                ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            btnBackupOK = ButtonManager.Create(this.FindControl("btnBackupOK"));
            txtBackupPassWord = (TextBox)FindControl("txtBackupPassWord");
            // Without the button no handler is attached, so nothing can be downloaded.
            if (btnBackupOK != null)
            {
                btnBackupOK.Click += new EventHandler(btnBackupOK_Click);
            }
            txtBackupPassWord.Focus();
        }

        private void btnBackupOK_Click(object sender, EventArgs e)
        {
            // Stops when any validator on the skin fails.
            if (!Page.IsValid)
            {
                return;
            }
            // A password of only spaces counts as empty. The trimmed text is the password used, so
            // surrounding spaces are not part of it.
            if (string.IsNullOrEmpty(txtBackupPassWord.Text.Trim()))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("BackUpKey", "IDS_ErrorMessage_PassWord_NotInput"), false);
                return;
            }
            ArchkKeys(txtBackupPassWord.Text.Trim());
        }

        private void ArchkKeys(string password)
        {
            // The download name is the site name plus ".Key", URL-encoded for the header.
            string fileName = HiContext.Current.SiteSettings.SiteName + ".Key";
            // Without the key file a message is shown and the response is left untouched.
            if (!File.Exists(HiContext.Current.Context.Request.MapPath("~/" + KEYFILE)))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("BackUpKey", "IDS_ErrorMessage_BackupFileExits"), false);
                return;
            }
            MemoryStream ms = new MemoryStream();

            using (Stream strDirEngBlankKey = File.OpenRead(HiContext.Current.Context.Request.MapPath("~/" + KEYFILE)))
            {
                try
                {
                    // With the CurrentUser scope, the key file can only be read under the same
                    // Windows account that protected it, so this fails if the site runs under a
                    // different account.
                    ProtectedKey pk = KeyManager.Read(strDirEngBlankKey, DataProtectionScope.CurrentUser);
                    KeyManager.ArchiveKey(ms, pk, password);

                    // The bytes are copied out before the stream is closed.
                    byte[] result = ms.ToArray();
                    ms.Flush();
                    ms.Close();

                    // Clearing the content and headers drops any buffered page output, so only the
                    // key bytes are sent.
                    Page.Response.Clear();
                    Page.Response.ClearHeaders();
                    Page.Response.Buffer = false;
                    Page.Response.ContentType = "application/vnd.ms-key";
                    Page.Response.AppendHeader("Content-Disposition", "attachment;filename=" +
                                               HttpUtility.UrlEncode(fileName));
                    Page.Response.BinaryWrite(result);
                    Page.Response.Flush();
                    // Response.End aborts the request thread with ThreadAbortException. The
                    // finally block below still runs and closes the memory stream.
                    Page.Response.End();
                }
                finally
                {
                    if (ms != null)
                        ms.Close();
                }
            }
        }
    }
}
