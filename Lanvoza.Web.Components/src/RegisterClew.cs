/*
 * Shows a post-registration notice page. On first load it writes the site name from SiteSettings
 * into lblUserName, but only when the skin provides both lblWriteInfo and lblUserName.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.Shopping.Components;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Tags;
using Lanvoza.SystemServices;


namespace Lanvoza.Web.Components
{
    [ParseChildren(true)]
    public class RegisterClew : TemplatedWebControl
    {


        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.SkinName = "Skin-RegisterClew.html";
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Captured when the control is constructed. The binding code below reads HiContext.Current
        /// directly instead.
        /// </summary>
        private HiContext hiContext = HiContext.Current;
       
        #region UI
        Label lblWriteInfo;
        Label lblUserName;
        Label lblMessage;
        protected override void AttachChildControls()
        {
            this.lblWriteInfo = (Label)this.FindControl("lblWriteInfo");
            this.lblUserName = (Label)this.FindControl("lblUserName");
            this.lblMessage = (Label)this.FindControl("lblMessage");



            if (!Page.IsPostBack)
            {
                // Both labels must exist, although only lblUserName receives text; lblMessage is
                // looked up but never set.
                if (this.lblWriteInfo != null && this.lblUserName != null)
                {
                    this.lblUserName.Text = HiContext.Current.SiteSettings.SiteName;
                }
            }
        }
        #endregion
    }

}
