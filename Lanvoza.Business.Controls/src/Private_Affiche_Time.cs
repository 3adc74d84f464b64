/*
 * A literal that shows an item's AddedDate. OnDataBinding reads the date into the DateTime
 * property, and Render formats it with FormatDateTime, replacing any earlier Text.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Private_Affiche_Time : Literal
    {
        /// <summary>
        /// The default pattern gives a two-digit year, month and day separated by hyphens. Any .NET
        /// date format string can replace it.
        /// </summary>
        private string formatDateTime = "yy-MM-dd";
        /// <summary>
        /// A plain field, not view state, so it only holds a value in the request where the control
        /// was bound.
        /// </summary>
        private DateTime dateTime;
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
        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.DataBinding" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> object that contains the event data.</param>
        protected override void OnDataBinding(EventArgs e)
        {
            // AddedDate must be a DateTime; the cast fails on DBNull.
            DateTime = (DateTime)DataBinder.Eval(Page.GetDataItem(), "AddedDate");
            base.OnDataBinding(e);
        }
        protected override void Render(HtmlTextWriter writer)
        {
            this.Text = DateTime.ToString(FormatDateTime);
            base.Render(writer);
        }
    }
}
