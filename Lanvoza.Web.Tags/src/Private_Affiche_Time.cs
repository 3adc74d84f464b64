/*
 * Literal that shows the current data item's AddedDate. The value is captured in OnDataBinding and
 * formatted with FormatDateTime in Render.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_Affiche_Time : Literal
    {
        private DateTime dateTime;

        /// <summary>
        /// Custom pattern: two-digit year, month and day, separated by hyphens.
        /// </summary>
        private string formatDateTime = "yy-MM-dd";

        [Browsable(false)]
        public DateTime DateTime
        {
            get { return dateTime; }
            set { dateTime = value; }
        }

        public string FormatDateTime
        {
            get { return formatDateTime; }
            set { formatDateTime = value; }
        }

        protected override void OnDataBinding(EventArgs e)
        {
            // The cast requires AddedDate to be a non-null DateTime.
            DateTime = (DateTime)DataBinder.Eval(Page.GetDataItem(), "AddedDate");

            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Formatting happens at render time, so a FormatDateTime changed after binding still
            // applies.
            Text = DateTime.ToString(FormatDateTime);
            base.Render(writer);
        }
    }
}
