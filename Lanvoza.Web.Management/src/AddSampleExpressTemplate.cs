/*
 * Registers a sample express-bill template whose display name and XML file name come from the
 * query string. The name fills the text box on the first load only. Saving passes the trimmed,
 * HTML-encoded name and the file name to Sales.AddExpressTemplate and reports the result.
 */
using System;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.TransferManager;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Management
{
    public class AddSampleExpressTemplate : AdminTemplatedWebControl
    {
        private TextBox txtExpressName;
        private IButton btnSave;
        private string xmlFile;

        protected override void AttachChildControls()
        {
            string expressName = Page.Request.QueryString["ExpressName"];
            xmlFile = Page.Request.QueryString["XmlFile"];

            // Both parameters are required, and the file name must end in ".xml" with a
            // case-sensitive test, so "a.XML" is sent to the not-found page.
            if (string.IsNullOrEmpty(expressName) || string.IsNullOrEmpty(xmlFile) || !xmlFile.EndsWith(".xml"))
            {
                Page.Response.Redirect(Globals.ApplicationPath + "/Admin/ResourceNotFound.aspx");
            }
            this.txtExpressName = (TextBox)this.FindControl("txtExpressName");
            this.btnSave = ButtonManager.Create(this.FindControl("btnSave"));
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            if (!Page.IsPostBack)
            {
                this.txtExpressName.Text = expressName;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (Sales.AddExpressTemplate(Globals.HtmlEncode(this.txtExpressName.Text.Trim()), xmlFile))
            {
                this.ShowMsg("成功添加了一个快递单模板", true);
            }
            else
            {
                this.ShowMsg("添加快递单模板失败", false);
            }
        }
    }
}
