/*
 * Manages a product feed from an admin page: it stores a seller id and a yes/no feed switch in the
 * site settings, uploads a verification file into the web root, and shows the URLs of the
 * increment and full index XML files when the feed is on. AttachChildControls must run first,
 * because it binds the template's controls by id and wires both button handlers. It fills the form
 * through LoadEtaoOpen only on the first request, and saving writes the settings and then reloads
 * the form.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    public class EtaoFeedIndex : AdminFramedTemplatedWebControl
    {
        private ASPNET.WebControls.YesNoRadioButtonList rdobltIsCreateFeed;

        private FileUpload fudVerifyFile;

        private Button btnSave;

        private Button btnUpLoad;

        private TextBox txtSellerId;

        private Label lblEtaoFeedInc;

        private Label lblEtaoFeedFull;

        private HtmlTableRow incDir;

        private HtmlTableRow fulDir;

        protected override void AttachChildControls()
        {
            this.rdobltIsCreateFeed = (ASPNET.WebControls.YesNoRadioButtonList)this.FindControl("rdobltIsCreateFeed");
            this.fudVerifyFile = (FileUpload)this.FindControl("fudVerifyFile");
            this.btnSave = (Button)this.FindControl("btnSave");
            this.btnUpLoad = (Button)this.FindControl("btnUpLoad");
            this.txtSellerId = (TextBox)this.FindControl("txtSellerId");
            this.lblEtaoFeedInc = (Label)this.FindControl("lblEtaoFeedInc");
            this.lblEtaoFeedFull = (Label)this.FindControl("lblEtaoFeedFull");
            this.incDir = (HtmlTableRow)this.FindControl("incDir");
            this.fulDir = (HtmlTableRow)this.FindControl("fulDir");
            // If the template lacks a control with one of these ids, its field stays null and this
            // wiring throws.
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnUpLoad.Click += new EventHandler(this.btnUpLoad_Click);
            // Loading only on the first request keeps the posted values from being overwritten
            // before the click handlers read them.
            if (!base.Page.IsPostBack)
            {
                this.LoadEtaoOpen();
            }
        }

        private void btnUpLoad_Click(object sender, EventArgs e)
        {
            if (this.fudVerifyFile.HasFile)
            {
                string text = base.Page.Server.MapPath("/");
                string fileName = System.IO.Path.GetFileName(this.fudVerifyFile.FileName);
                string extension = System.IO.Path.GetExtension(fileName).ToLowerInvariant();
                // The extension is compared in lower case, so "Verify.HTML" is accepted, while a
                // file with no extension is rejected.
                if (extension != ".txt" && extension != ".htm" && extension != ".html")
                {
                    this.ShowMsg("验证文件格式不正确。", false);
                    return;
                }
                string filename = string.Empty;
                // Whether or not the mapped root ends with a backslash, exactly one separator ends
                // up before the file name, e.g. "C:\site\" + "a.txt".
                if (text.EndsWith("\\"))
                {
                    filename = text + fileName;
                }
                else
                {
                    filename = text + "\\" + fileName;
                }
                // Any existing file with the same name is removed first, so the upload replaces
                // it.
                if (System.IO.File.Exists(filename))
                {
                    System.IO.File.Delete(filename);
                }
                this.fudVerifyFile.SaveAs(filename);
                this.ShowMsg("上传成功。", true);
                return;
            }
            this.ShowMsg("需要选择验证文件再点击上传。", false);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Lanvoza.SystemServices.SiteSettings siteSettings = Lanvoza.SystemServices.SiteSettingsManager.GetSiteSettings(false);
            siteSettings.Seller_id = this.txtSellerId.Text;
            // The list's SelectedValue is stored directly as IsFeedOpen and later tested as a
            // condition, so it carries a boolean rather than a string.
            siteSettings.IsFeedOpen = this.rdobltIsCreateFeed.SelectedValue;
            Lanvoza.SystemServices.SiteSettingsManager.Save(siteSettings);
            // Reloading makes the URL rows match the switch that was just saved, since the
            // post-back skipped the initial load.
            this.LoadEtaoOpen();
            this.ShowMsg("保存成功。", true);
        }

        private void LoadEtaoOpen()
        {
            Lanvoza.SystemServices.SiteSettings siteSettings = Lanvoza.SystemServices.SiteSettingsManager.GetSiteSettings(false);
            this.txtSellerId.Text = siteSettings.Seller_id;
            this.rdobltIsCreateFeed.SelectedValue = siteSettings.IsFeedOpen;
            // When the feed is off, both rows are hidden whether or not the XML files exist.
            if (siteSettings.IsFeedOpen)
            {
                if (System.IO.File.Exists(base.Page.Server.MapPath("/Storage/Root/IncrementIndex.xml")))
                {
                    // The shown URL joins the host path, the application path and the fixed
                    // relative path, while the existence check above maps that path from the site
                    // root.
                    this.lblEtaoFeedInc.Text = Lanvoza.SystemServices.HiContext.Current.HostPath + Lanvoza.SystemServices.Globals.ApplicationPath + "/Storage/Root/IncrementIndex.xml";
                    this.incDir.Visible = true;
                }
                else
                {
                    this.incDir.Visible = false;
                }
                if (System.IO.File.Exists(base.Page.Server.MapPath("/Storage/Root/FullIndex.xml")))
                {
                    this.lblEtaoFeedFull.Text = Lanvoza.SystemServices.HiContext.Current.HostPath + Lanvoza.SystemServices.Globals.ApplicationPath + "/Storage/Root/FullIndex.xml";
                    this.fulDir.Visible = true;
                    return;
                }
                this.fulDir.Visible = false;
                return;
            }
            else
            {
                this.incDir.Visible = false;
                this.fulDir.Visible = false;
            }
        }
    }
}
