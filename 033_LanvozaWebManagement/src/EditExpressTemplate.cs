namespace Lanvoza.Web.Management
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;

    public class EditExpressTemplate : AdminTemplatedWebControl
    {
        /// <summary>
        /// ExpressId must be an integer, and ExpressName and XmlFile must be non-empty, with
        /// XmlFile ending in ".xml" (case-sensitive). Otherwise the request goes to the not-found
        /// page.
        /// </summary>
        protected override void AttachChildControls()
        {
            int result = 0;
            string expressName = base.Page.Request.QueryString["ExpressName"];
            string xmlFile = base.Page.Request.QueryString["XmlFile"];
            if (!int.TryParse(base.Page.Request.QueryString["ExpressId"], out result))
            {
                // Redirect ends the response, so the second check only runs when the id parsed.
                base.Page.Response.Redirect(Globals.ApplicationPath + "/Admin/ResourceNotFound.aspx");
            }
            if (string.IsNullOrEmpty(expressName) || (string.IsNullOrEmpty(xmlFile) || !xmlFile.EndsWith(".xml")))
            {
                base.Page.Response.Redirect(Globals.ApplicationPath + "/Admin/ResourceNotFound.aspx");
            }
        }
    }
}
