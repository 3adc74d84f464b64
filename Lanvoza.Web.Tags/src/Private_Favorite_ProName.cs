/*
 * Literal that, during data binding, copies ProductName from the current data item into Text, so
 * it must live inside a data-bound template. At render time, text longer than a positive Length is
 * shortened and TextDot is appended.
 */
using System;

namespace Lanvoza.Web.Tags
{
    public class Private_Favorite_ProName : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_Favorite_ProName";

        public Private_Favorite_ProName()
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
            object productName = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), "ProductName");
            // When the field is null or DBNull, Text is not overwritten and keeps any value from
            // markup.
            if (productName != null && productName != DBNull.Value)
            {
                Text = (string)productName;
            }
            base.OnDataBinding(e);
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // For example, Length 8 and a 20-character name give 8 characters plus "...", 11 in
            // total; Length 0 disables the cut.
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
