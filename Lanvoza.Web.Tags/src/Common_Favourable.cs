/*
 * Hosts a promotions DataList from an .ascx skin and applies layout settings to it. OnInit picks
 * the default skin path when none is set. AttachChildControls finds dlstPromotes and copies
 * RepeatDirection and RepeatColumns onto it on every request, without binding any data itself.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI.WebControls;

    public class Common_Favourable : AscxTemplatedWebControl
    {
        private DataList dlstPromotes;
        private RepeatDirection repeatDirection;
        /// <summary>
        /// Backs RepeatColumns despite its name; the default is one column.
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
            if (base.SkinName == null)
            {
                base.SkinName = "/ascx/tags/Default/Skin-Common_Favourable.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstPromotes = (DataList) this.FindControl("dlstPromotes");
            this.dlstPromotes.RepeatDirection = this.RepeatDirection;
            this.dlstPromotes.RepeatColumns = this.RepeatColumns;
        }
    }
}
