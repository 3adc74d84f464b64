/*
 * Literal that shows the Keywords field of the current data item. At render time it is cut to
 * Length characters plus TextDot and HTML-encoded.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_KeywordName : Literal
    {
        /// <summary>
        /// Default cut-off is 10; a value of zero or below turns truncation off.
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

        protected override void OnDataBinding(EventArgs e)
        {
            var keywordName = DataBinder.Eval(Page.GetDataItem(), "Keywords");
            if (keywordName != null && keywordName != DBNull.Value)
            {
                // A null or database-null value leaves Text as it was.
                Text = (string)keywordName;
            }
            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Example: with Length 10, summer dresses (14 characters) renders as summer dre...
            if (Length > 0 && Length < Text.Length)
            {
                Text = Text.Substring(0, length) + TextDot;
            }
            // Encode mode makes the literal HTML-encode the text as it writes it.
            Mode = LiteralMode.Encode;
            base.Render(writer);
        }
    }
}
