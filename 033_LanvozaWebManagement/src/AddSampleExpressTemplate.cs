using System;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.TransferManager;

namespace Lanvoza.Web.Management
{
    public class AddSampleExpressTemplate : AdminTemplatedWebControl
    {
        protected override void AttachChildControls()
        {
            string expressName = Page.Request.QueryString["ExpressName"];
            string xmlFile = Page.Request.QueryString["XmlFile"];

            if (string.IsNullOrEmpty(expressName) || string.IsNullOrEmpty(xmlFile) || !xmlFile.EndsWith(".xml"))
            {
                Page.Response.Redirect(Globals.ApplicationPath + "/Admin/ResourceNotFound.aspx");
            }
        }
    }
}
