/*
 * Literal that, during data binding, takes ShortDescription from the current data item, so it has
 * to sit inside a data-bound template. At render time it shortens the text to Length characters
 * and appends TextDot. A Length of 0 leaves the text whole.
 */
using System;

namespace Lanvoza.Web.Tags
{
    public class Private_Favorite_ProIntro : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_Favorite_ProIntro";

        public Private_Favorite_ProIntro()
        {
            base.ID = TagID;
        }


        private int length = 0;
        private string textDot = "...";

		public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void OnDataBinding(EventArgs e)
        {
            object shortDescription = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), "ShortDescription");
            // Null and DBNull leave Text as it was, so any text from markup stays in place.
            if (shortDescription != null && shortDescription != DBNull.Value)
            {
                Text = (string)shortDescription;
            }
            base.OnDataBinding(e);
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // For example, Length 10 on a 25-character description renders the first 10 characters
            // plus "...", 13 characters in all; text of 10 or fewer characters is left untouched.
            if (Length > 0 && Length < Text.Length)
            {
                Text = Text.Substring(0, length) + TextDot;
            }

            base.Render(writer);
        }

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


    }
}
