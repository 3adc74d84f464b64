/*
 * Provides a templated order-search block with no code-side logic: its only work is choosing the
 * external skin, either the default Tags/Skin-OrderSearch.ascx or the given SkinName.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
    public class OrderSearch : TemplatedWebControl
    {
        /// <summary>
        /// Only picks the template. AttachChildControls does nothing, so the behaviour comes
        /// entirely from the skin.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // Only a null SkinName selects the default path; any other value is used as given.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Skin-OrderSearch.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            // The path is assigned before base.OnInit is called.
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
           
            
        }

        
    }
}
