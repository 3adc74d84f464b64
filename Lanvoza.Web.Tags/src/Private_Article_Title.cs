/*
 * Binds the current item's Title, cuts it to Length characters plus TextDot when it is longer,
 * then HTML-decodes it into Text.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Private_Article_Title : Literal
    {
        private string textDot = "...";

        public int? Length { get; set; }
        public string TextDot
        {
            get { return textDot; }
            set { textDot = value; }
        }

        protected override void OnDataBinding(EventArgs e)
        {
            // Convert.ToString turns null and DBNull into an empty string, so a missing title
            // gives empty Text rather than an error.
            var text = Convert.ToString(DataBinder.Eval(Page.GetDataItem(), "Title"));
            if (Length != null)
            {
                if (text.Length > Length.Value)
                {
                    // For example, Length 5 on "Hello world" gives "Hello...". The cut happens
                    // before decoding, so an entity such as &amp; counts as five characters.
                    text = text.Substring(0, Length.Value) + TextDot;
                }
            }
            Text = Globals.HtmlDecode(text);
            base.OnDataBinding(e);
        }
    }
}
