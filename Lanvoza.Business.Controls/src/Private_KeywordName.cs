/*
 * A literal that shows an item's keywords. OnDataBinding copies them into Text, and Render
 * shortens them to Length characters plus TextDot just before writing.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Private_KeywordName : Literal
    {
        /// <summary>
        /// The default cut is 10 characters; a value of zero or less turns truncation off.
        /// </summary>
        private int length = 10;
        private string textDot = "...";
        public int Length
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
            object obj = DataBinder.Eval(Page.GetDataItem(), "Keywords");
            // Null or DBNull keywords leave Text as it was.
            if (obj != null && obj != DBNull.Value)
            {
                this.Text = (string)obj;
            }
            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // With 12 characters of keywords and Length 10, the first 10 characters plus TextDot
            // are written.
            if ((Length > 0) && (Length < Text.Length))
            { 
                Text = Text.Substring(0, length) + TextDot; 
            }
            base.Render(writer);
        }
    }
}
