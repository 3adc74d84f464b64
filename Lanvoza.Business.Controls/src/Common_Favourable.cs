/*
 * A templated control that fills the skin's dlstPromotes DataList with the promotion list from
 * BrowseWizard.GetPromoteSales. The layout properties are applied on every request, and the data
 * is bound only on the first request, not on postbacks. When SkinName is null, a default skin file
 * under Tags/Default is used.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_Favourable : Lanvoza.Web.Controls.TemplatedWebControl
    {
        private DataList dlstPromotes;
        RepeatDirection repeatDirection;
        /// <summary>
        /// Backs the public RepeatColumns property; starting at 1 makes the list a single column
        /// unless the page sets otherwise.
        /// </summary>
        private int repeatRows = 1;
        public RepeatDirection RepeatDirection
        {
            get
            {
                return this.repeatDirection;
            }
            set
            {
                this.repeatDirection = value;
            }
        }
        public int RepeatColumns
        {
            get
            {
                return this.repeatRows;
            }
            set
            {
                this.repeatRows = value;
            }
        }
        protected override void OnInit(EventArgs e)
        {
            // The skin file is chosen before base.OnInit runs, so the value is already in place
            // for anything the base class does during init.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Default/Skin-Common_Favourable.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstPromotes = (DataList)this.FindControl("dlstPromotes");
            // Layout is copied on every request, so postbacks keep the same direction and column
            // count even though they skip binding.
            this.dlstPromotes.RepeatDirection = this.RepeatDirection;
            this.dlstPromotes.RepeatColumns = this.RepeatColumns;
            if (!Page.IsPostBack)
            {
                dlstPromotes.DataSource = BrowseWizard.GetPromoteSales();
                this.dlstPromotes.DataBind();
            }
        }
    }
}
