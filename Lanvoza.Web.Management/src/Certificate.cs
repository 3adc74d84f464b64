/*
 * Lets an administrator download and replace the certificate file kept at the fixed path
 * ~/Storage/Certificates.cer. AttachChildControls finds the template controls and wires both
 * buttons. On the first request, and again after each successful restore, ShowCertificate checks
 * whether the file exists and shows either the backup button or the no-certificate notice. Backup
 * streams the file's bytes as an attachment and ends the response, while restore saves an uploaded
 * .cer file over the same path.
 */
using System;
using System.Web;
using Lanvoza.Web.Controls;
using Ctrs = System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using System.IO;

namespace Lanvoza.Web.Management
{
	/// <summary>
	/// 证书管理页面
	/// </summary>
    [System.Web.UI.ParseChildren(true)]
    [AdministerCheck(true)]
	public class Certificate : AdminFramedTemplatedWebControl
	{
        IButton btnBackup;     //备份按钮
        IButton btnRestore;    //还原按钮
        Ctrs.Literal litNoCertificate;  //未安装证书状态
        Ctrs.FileUpload cerFileUpLoad;  //证书过渡文件
		
        /// <summary>
        /// 绑定控件
        /// </summary>
        protected override void  AttachChildControls()
        {
            
            btnBackup = ButtonManager.Create(FindControl("btnBackup"));
            litNoCertificate = (Ctrs.Literal)FindControl("litNoCertificate");             
            cerFileUpLoad = (Ctrs.FileUpload)FindControl("cerFileUpLoad");
            btnRestore = ButtonManager.Create(FindControl("btnRestore"));
                      
             
            this.btnBackup.Click += new EventHandler(this.btnBackup_Click);            
            this.btnRestore.Click+= new EventHandler(this.btnRestore_Click);
            if (!Page.IsPostBack)
            {
                this.ShowCertificate();
            }
		}
        /// <summary>
        /// 显示证书信息
        /// </summary>
        private void ShowCertificate()
        {
            // Only the file's existence at the fixed path is tested here; its contents are not
            // read or checked.
            if (!File.Exists(HiContext.Current.Context.Request.MapPath("~/Storage/Certificates.cer")))
            {
                this.btnBackup.Visible = false;
                this.litNoCertificate.Visible = true;
            }
            else
            {
                this.btnBackup.Visible = true;
                this.litNoCertificate.Visible = false;
            }
        }
        /// <summary>
        /// 备份证书
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">参数</param>
        private void btnBackup_Click(object sender, EventArgs e)
        {
            // If the file is gone by the time of the click, nothing is sent and the page renders
            // as usual.
            if (File.Exists(HiContext.Current.Context.Request.MapPath("~/Storage/Certificates.cer")))
            {
                // The file's bytes are sent as they are stored.
                byte[] bytes = File.ReadAllBytes(System.Web.HttpContext.Current.Request.MapPath("~/Storage/Certificates.cer"));
                Page.Response.Clear();
                Page.Response.Buffer = false;
                // Charset and ContentEncoding only label the response; BinaryWrite sends the raw
                // bytes unchanged.
                Page.Response.Charset = "GB2312";
                Page.Response.AppendHeader("Content-Disposition", "attachment;filename=Certificates.cer");
                Page.Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                Page.Response.ContentType = "application/octet-stream";
                Page.EnableViewState = false;
                Page.Response.BinaryWrite(bytes);
                // Ending the response stops the page from rendering, so no page markup is appended
                // to the downloaded file.
                Page.Response.End();
            }
        }
        /// <summary>
        /// 还原证书
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">参数</param>
        private void btnRestore_Click(object sender, EventArgs e)
        {

            if (!cerFileUpLoad.HasFile)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Certificate", "IDS_Massage_NoChose"), false);
            }
            else
            {
                string fileName = cerFileUpLoad.FileName;
                // The extension test is an exact, case-sensitive string comparison, so a name
                // ending in .CER is refused; the file content itself is not inspected.
                if (Path.GetExtension(fileName) != ".cer")
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Certificate", "IDS_Massage_FileError"), false);
                }
                else
                {
                    try
                    {
                        // SaveAs overwrites any certificate already at the fixed path; if it
                        // throws, the catch shows the error message and the visibility refresh is
                        // skipped.
                        cerFileUpLoad.SaveAs(HiContext.Current.Context.Request.MapPath("~/Storage/Certificates.cer"));
                        ShowCertificate();//刷新显示的证书是否安装
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Certificate", "IDS_Massage_Success"), true);
                    }
                    catch
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Certificate", "IDS_Massage_Error"), false);
                    }
                }
            
            }

        }


	}
}
