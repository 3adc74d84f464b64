/*
 * Wraps a skin-loaded DataList of help items so a page can give it a data source and bind it
 * through this control. OnInit picks the skin file, AttachChildControls finds the DataList named
 * dtlistHelps in that skin and copies the repeat layout onto it, and DataSource and DataBind
 * forward to that list. Layout settings reach the list only if they are set before the child
 * controls are created.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_HelpCenter_Help : TemplatedWebControl
    {
        public const string TagID = "list_Common_HelpCenter_Help";

        public Common_HelpCenter_Help()
        {
            // The default is three columns, and the ID is fixed to TagID.
            repeatColumns = 3;
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so neither markup nor code can change the ID from TagID.
            set { }
        }

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName selects the built-in skin. Any other value, even an empty string, is
            // used as the skin path.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_HelpCenter/Skin-Common_HelpCenter_Help.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dtlistHelps = (DataList)this.FindControl("dtlistHelps");
            // These are copied once, here, so later changes to RepeatDirection or RepeatColumns do
            // not reach the DataList.
            this.dtlistHelps.RepeatDirection = RepeatDirection;
            this.dtlistHelps.RepeatColumns = RepeatColumns;
        }

        DataList dtlistHelps;
        RepeatDirection repeatDirection;
        int repeatColumns;

        [Browsable(false)]        
        public object DataSource
        {
            get { return this.dtlistHelps.DataSource; }
            set
            {
                // Child controls are created first so the DataList exists before the source is
                // stored on it.
                this.EnsureChildControls();
                this.dtlistHelps.DataSource = value;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            // When no source is set, the bind is skipped and the list keeps its current items.
            if (this.dtlistHelps.DataSource != null)
            {
                this.dtlistHelps.DataBind();
            }
        }

        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

        public int RepeatColumns
        {
            get { return repeatColumns; }
            set { repeatColumns = value; }
        
        }
    }
}
