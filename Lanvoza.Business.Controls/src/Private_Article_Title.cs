/*
 * A literal that shows the Title of the current data item. Titles longer than Length characters
 * are cut and get TextDot appended, and the result is HTML-decoded.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Private_Article_Title : Literal
    {
        private string textDot = "...";
        /// <summary>
        /// Null means no truncation.
        /// </summary>
        private int? length;
        public int? Length
        {
            get { return length; }
            set { length = value; }
        }
        public string TextDot
        {
            get { return textDot; }
            set { textDot = value; }
        }
        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.DataBinding" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> object that contains the event data.</param>
        protected override void OnDataBinding(EventArgs e)
        {
            string text;
            // Convert.ToString turns a null or DBNull title into an empty string, so a missing
            // title renders as empty text.
            text = Convert.ToString(DataBinder.Eval(Page.GetDataItem(), "Title"));
            if (Length != null)
            {
                // With Length 5, "Hello World" becomes "Hello...". Length is measured before
                // decoding, so an encoded entity counts by its encoded characters.
                if (text.Length > (int)Length)
                {
                    text = text.Substring(0, (int)Length) + TextDot;
                }
            }
            this.Text = Globals.HtmlDecode(text);
            base.OnDataBinding(e);
        }
    }
}
