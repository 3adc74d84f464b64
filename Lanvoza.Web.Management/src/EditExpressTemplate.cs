/*
 * Renames an express template named by the query string. ExpressId must parse as an integer, and
 * ExpressName and XmlFile must be non-empty, with XmlFile ending in ".xml". If any check fails,
 * the page redirects to the not-found page. On first load the name box is filled from ExpressName.
 * Save writes the trimmed, HTML-encoded name under the parsed id and reports whether
 * Sales.UpdateExpressTemplate succeeded.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class EditExpressTemplate : AdminTemplatedWebControl
    {
        private TextBox txtExpressName;
        private IButton btnSave;
        private int expressId;

        protected override void AttachChildControls()
        {
            string expressName = base.Page.Request.QueryString["ExpressName"];
            string xmlFile = base.Page.Request.QueryString["XmlFile"];
            if (!int.TryParse(base.Page.Request.QueryString["ExpressId"], out this.expressId))
            {
                // Response.Redirect with a single argument ends the response, so no code after it
                // runs.
                base.Page.Response.Redirect(Globals.ApplicationPath + "/Admin/ResourceNotFound.aspx");
            }
            // EndsWith here is case-sensitive, so a name ending in ".XML" also redirects. XmlFile
            // is used only for this check.
            if (string.IsNullOrEmpty(expressName) || (string.IsNullOrEmpty(xmlFile) || !xmlFile.EndsWith(".xml")))
            {
                base.Page.Response.Redirect(Globals.ApplicationPath + "/Admin/ResourceNotFound.aspx");
            }
            this.txtExpressName = (TextBox)this.FindControl("txtExpressName");
            this.btnSave = ButtonManager.Create(this.FindControl("btnSave"));
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            if (!base.Page.IsPostBack)
            {
                this.txtExpressName.Text = expressName;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (Sales.UpdateExpressTemplate(this.expressId, Globals.HtmlEncode(this.txtExpressName.Text.Trim())))
            {
                this.ShowMsg("成功修改了一个快递单模板", true);
            }
            else
            {
                this.ShowMsg("修改快递单模板失败", false);
            }
        }
    }
}
