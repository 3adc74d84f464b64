using System.Web.UI;

// The stylesheet TabStrip links through WebResource.axd.
[assembly: WebResource("ASPNET.WebControls.TabStrip.defaultstyle.css", "text/css")]
