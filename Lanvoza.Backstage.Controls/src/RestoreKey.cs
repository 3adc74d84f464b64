/*
 * Admin-only control that restores an encryption key from an uploaded key file and a password.
 * Restore checks that a password was typed and that the file name contains .key. BackKeys then
 * uses the Enterprise Library KeyManager to restore the key from the upload and writes it to
 * lanvoza.key in the application root. If writing that file throws, BackCreatkey sends the same
 * serialized key to the browser as a download instead. Administrator rights are checked both when
 * controls are attached and again on the click.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Microsoft.Practices.EnterpriseLibrary.Security.Cryptography;
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [Lanvoza.SystemServices.AdministerCheck(true), ParseChildren(true)]
    public class RestoreKey : AdminFramedTemplatedWebControl
    {
        private FileUpload keyFileUpLoad;
        private IButton btnRestoreOK;
        private TextBox txtRestorePassWord;
        /// <summary>
        /// This is the file name for the key on disk; the download is sent under the same name.
        /// </summary>
        private const string KEYFILE = "lanvoza.key";

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-RestoreKey.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Non-administrators are refused before any control is looked up.
            if (!HiContext.Current.User.IsAdministrator)
            {
                throw new AccessDeniedException();
            }
            this.txtRestorePassWord = (TextBox) this.FindControl("txtRestorePassWord");
            this.keyFileUpLoad = (FileUpload) this.FindControl("keyFileUpLoad");
            this.btnRestoreOK = ButtonManager.Create(this.FindControl("btnRestoreOK"));
            if (this.btnRestoreOK != null)
            {
                this.btnRestoreOK.Click += new EventHandler(this.btnRestoreOK_Click);
            }
            this.txtRestorePassWord.Focus();
        }

        private void btnRestoreOK_Click(object sender, EventArgs e)
        {
            // The check is repeated on the click, so a postback from a non-administrator is also
            // refused.
            if (HiContext.Current.User.IsAdministrator)
            {
                string message = string.Empty;
                if (!this.Restore(out message))
                {
                    this.ShowMsg(message, false);
                }
                else
                {
                    // The trimmed password and the uploaded file's stream go to BackKeys only
                    // after Restore accepts the input.
                    this.BackKeys(this.txtRestorePassWord.Text.Trim(), this.keyFileUpLoad.PostedFile.InputStream);
                }
            }
            else
            {
                throw new AccessDeniedException();
            }
        }

        /// <summary>
        /// Serializes the key with CurrentUser scope into memory and sends it as an attachment
        /// named lanvoza.key.
        /// </summary>
        public void BackCreatkey(string password, Stream stringUpFile, ProtectedKey protectedKey)
        {
            MemoryStream serializedProtectedKey = new MemoryStream();
            try
            {
                KeyManager.Write(serializedProtectedKey, protectedKey.EncryptedKey, DataProtectionScope.CurrentUser);
                // ToArray copies the serialized bytes before the stream is closed; the response is
                // then cleared, unbuffered, marked as an attachment named lanvoza.key, written and
                // ended.
                byte[] buffer = serializedProtectedKey.ToArray();
                serializedProtectedKey.Flush();
                serializedProtectedKey.Close();
                base.Page.Response.Clear();
                base.Page.Response.ClearHeaders();
                base.Page.Response.Buffer = false;
                base.Page.Response.ContentType = "application/vnd.ms-key";
                base.Page.Response.AppendHeader("Content-Disposition", "attachment;filename=lanvoza.key");
                base.Page.Response.BinaryWrite(buffer);
                base.Page.Response.Flush();
                base.Page.Response.End();
            }
            catch
            {
                // Any failure while serializing or sending shows the error message instead.
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RestoreKey", "IDS_RestoreKey_Error"), false);
            }
            finally
            {
                if (serializedProtectedKey != null)
                {
                    serializedProtectedKey.Close();
                }
            }
        }

        public void BackKeys(string password, Stream stringUpFile)
        {
            Stream file = null;
            ProtectedKey key;
            try
            {
                // Any exception while restoring shows the error and returns before anything is
                // written.
                key = KeyManager.RestoreKey(stringUpFile, password, DataProtectionScope.LocalMachine);
            }
            catch
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RestoreKey", "IDS_RestoreKey_Error"), false);
                return;
            }
            try
            {
                // FileMode.Create replaces an existing lanvoza.key in the application root.
                file = new FileStream(HiContext.Current.Context.Request.MapPath("~/" + KEYFILE), FileMode.Create);
                KeyManager.Write(file, key.EncryptedKey, DataProtectionScope.CurrentUser);
                file.Close();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RestoreKey", "IDS_RestoreKey_Success"), true);
            }
            catch
            {
                try
                {
                    // If the file cannot be created or written, the key is offered as a download
                    // instead.
                    this.BackCreatkey(password, stringUpFile, key);
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RestoreKey", "IDS_RestoreKey_DownLoad"), true, true);
                }
                catch
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RestoreKey", "IDS_RestoreKey_Error"), false);
                }
            }
            finally
            {
                // The stream is closed here as well so it is released on every path; closing a
                // closed stream again is allowed.
                if (file != null)
                {
                    file.Close();
                }
            }
        }

        private bool Restore(out string message)
        {
            message = string.Empty;
            bool flag = true;
            // Both checks always run, so a missing password and a bad file name are reported
            // together in one message.
            if (string.IsNullOrEmpty(this.txtRestorePassWord.Text.Trim()))
            {
                message = Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("RestoreKey", "IDS_RestoreKey_PassWord_NotInput"));
                flag = false;
            }
            // The lower-cased file name only has to contain .key somewhere, and an empty name
            // fails this check.
            if (this.keyFileUpLoad.FileName.ToLower().IndexOf(".key") == -1)
            {
                message = message + Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("RestoreKey", "IDS_RestoreKey_SelectKeyFile"));
                flag = false;
            }
            return flag;
        }
    }
}
