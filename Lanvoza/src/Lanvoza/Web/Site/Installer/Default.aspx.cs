/*
 * Code-behind for the installer's first page. Loading does nothing, and the agree button sends the
 * visitor on to step.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Lanvoza.Web.Site.Installer
{
    public class Default : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Literal label1;
        protected Literal Literal1;
        protected Literal Literal2;
        protected Literal litArea;
        protected Button btnNo;
        protected Button btnAgree;
        protected Literal Literal3;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void btnAgree_Click(object sender, EventArgs e)
        {
            // Response.Redirect ends the current request by default, so nothing after it runs.
            this.Response.Redirect("step.aspx");
        }
    }
}
