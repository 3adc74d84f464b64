/*
 * Turns a static copy of the home page on and off by creating, refreshing or deleting index.htm
 * under the application root. Open and Update download the live home page over HTTP from the
 * site's own domain and write its UTF-8 decoded HTML into that file. Close deletes the file.
 * Whether the file exists is the only state: every handler checks it first, and SetButtonEnabled
 * uses it to choose which buttons are enabled. The class carries a PrivilegeCheck for InitData.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true), PrivilegeCheck(Privilege.InitData)]
    public class SetIndexHtml : AdminFramedTemplatedWebControl
    {
        private Button btnOpenIndexHtml;

        private Button btnUpdateIndexHtml;

        private Button btnCloseIndexHtml;

        /// <summary>
        /// Button states are set here only on the first request. A button's Enabled value is kept
        /// in view state across postbacks, and each handler that changes the file calls
        /// SetButtonEnabled itself.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.btnOpenIndexHtml = (Button)this.FindControl("btnOpenIndexHtml");
            this.btnUpdateIndexHtml = (Button)this.FindControl("btnUpdateIndexHtml");
            this.btnCloseIndexHtml = (Button)this.FindControl("btnCloseIndexHtml");
            this.btnOpenIndexHtml.Click += new EventHandler(this.btnOpenIndexHtml_Click);
            this.btnUpdateIndexHtml.Click += new EventHandler(this.btnUpdateIndexHtml_Click);
            this.btnCloseIndexHtml.Click += new EventHandler(this.btnCloseIndexHtml_Click);
            if (!base.Page.IsPostBack)
            {
                this.SetButtonEnabled();
            }
        }

        /// <summary>
        /// If Delete throws for any reason, such as the site root not being writable, the failure
        /// message is shown and the buttons stay as they were.
        /// </summary>
        private void btnCloseIndexHtml_Click(object sender, EventArgs e)
        {
            if (!File.Exists(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + "/index.htm")))
            {
                this.ShowMsg("首页真静态还没开通，无法关闭！", false);
                return;
            }
            try
            {
                File.Delete(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + "/index.htm"));
                this.SetButtonEnabled();
                this.ShowMsg("关闭首页真静态成功！", true);
            }
            catch
            {
                this.ShowMsg("关闭首页真静态败，请检查网站根目录是否有写入权限！", false);
            }
        }

        /// <summary>
        /// Works only when the file already exists; after that check it follows the same
        /// download-and-write steps as Open.
        /// </summary>
        private void btnUpdateIndexHtml_Click(object sender, EventArgs e)
        {
            if (!File.Exists(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + "/index.htm")))
            {
                this.ShowMsg("首页真静态还没开通，请先开通才能更新！", false);
                return;
            }
            WebClient webClient = new WebClient();
            byte[] homePageData;
            try
            {
                homePageData = webClient.DownloadData("http://" + Globals.DomainName + Globals.GetSiteUrls().UrlData.FormatUrl("home"));
            }
            catch
            {
                this.ShowMsg("首页真静态更新失败，无法获取首页内容！", false);
                return;
            }
            // The bytes are decoded as UTF-8 whatever charset the response declares.
            string homePageHtml = Encoding.UTF8.GetString(homePageData);
            try
            {
                // FileMode.Create creates the file or empties an existing one before writing.
                // Closing the writer also closes the stream, so the second Close has no further
                // effect.
                FileStream stream = new FileStream(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + "/index.htm"), FileMode.Create);
                StreamWriter streamWriter = new StreamWriter(stream);
                streamWriter.Write(homePageHtml);
                streamWriter.Flush();
                streamWriter.Close();
                stream.Close();
                this.SetButtonEnabled();
                this.ShowMsg("首页真静态更新成功！", true);
            }
            catch
            {
                this.ShowMsg("首页真静态更新失败，请检查网站根目录是否有写入权限！", false);
            }
        }

        /// <summary>
        /// Refuses to run when the file already exists, so a second Open reports that the static
        /// page is already on instead of overwriting it.
        /// </summary>
        private void btnOpenIndexHtml_Click(object sender, EventArgs e)
        {
            if (File.Exists(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + "/index.htm")))
            {
                this.ShowMsg("首页真静态已经开通！", false);
                return;
            }
            WebClient webClient = new WebClient();
            byte[] homePageData;
            try
            {
                homePageData = webClient.DownloadData("http://" + Globals.DomainName + Globals.GetSiteUrls().UrlData.FormatUrl("home"));
            }
            catch
            {
                this.ShowMsg("首页真静态开通失败，无法获取首页内容！", false);
                return;
            }
            string homePageHtml = Encoding.UTF8.GetString(homePageData);
            try
            {
                FileStream stream = new FileStream(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + "/index.htm"), FileMode.Create);
                StreamWriter streamWriter = new StreamWriter(stream);
                streamWriter.Write(homePageHtml);
                streamWriter.Flush();
                streamWriter.Close();
                stream.Close();
                this.SetButtonEnabled();
                this.ShowMsg("首页真静态开通成功，赶快体验吧！", true);
            }
            catch
            {
                this.ShowMsg("首页真静态开通失败，请检查网站根目录是否有写入权限！", false);
            }
        }

        /// <summary>
        /// The file's existence decides every button: Open is enabled only when index.htm is
        /// absent, and Update and Close only when it is present.
        /// </summary>
        private void SetButtonEnabled()
        {
            if (File.Exists(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + "/index.htm")))
            {
                this.btnOpenIndexHtml.Enabled = false;
                this.btnUpdateIndexHtml.Enabled = true;
                this.btnCloseIndexHtml.Enabled = true;
                return;
            }
            this.btnOpenIndexHtml.Enabled = true;
            this.btnUpdateIndexHtml.Enabled = false;
            this.btnCloseIndexHtml.Enabled = false;
        }
    }
}
