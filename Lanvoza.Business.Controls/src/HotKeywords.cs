/*
 * Shows hot search keywords by loading a skin template and binding a repeater inside it. OnInit
 * chooses the template, and AttachChildControls then finds the repeater named rptHotKeywords and
 * fills it from the catalog on the first request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.Runtime.CompilerServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Nested markup inside the control's tag is parsed as property values rather than as child
    /// controls.
    /// </summary>
    [ParseChildren(true)]
    public class HotKeywords : TemplatedWebControl
    {
        /// <summary>
        /// Passed to GetHotKeywords as its count argument; defaults to 10.
        /// </summary>
        private int maxNum = 10;
        private Repeater rptHotKeywords;

        public int MaxNum
        {
            get
            {
                return maxNum;
            }
            set
            {
                maxNum = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                // Without a SkinName the default template is used; otherwise SkinName itself is
                // used as the template path.
                this.ExternalSkinFileName = "Tags/Skin-HotKeywords.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.rptHotKeywords = (Repeater)this.FindControl("rptHotKeywords");
            // Binding happens only on the first request. On postbacks the repeater relies on its
            // own restored state.
            if (!Page.IsPostBack)
            {
                this.rptHotKeywords.DataSource = ProductCatalog.GetHotKeywords(MaxNum);
                this.rptHotKeywords.DataBind();
            }
        }
    }
}
