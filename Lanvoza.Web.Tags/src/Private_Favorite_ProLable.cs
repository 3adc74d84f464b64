/*
 * Literal that, during data binding, copies the Tags field of the current data item into Text, so
 * it must be bound inside a template item. At render time, text longer than a positive Length is
 * cut to Length characters and TextDot is appended.
 */
using System;

namespace Lanvoza.Web.Tags
{
    public class Private_Favorite_ProLable : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_Favorite_ProLable";

        public Private_Favorite_ProLable()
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
            object tags = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), "Tags");
            // A null or DBNull value leaves the existing Text unchanged.
            if (tags != null && tags != DBNull.Value)
            {
                Text = (string)tags;
            }
            base.OnDataBinding(e);
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // For example, Length 5 turns "red,blue,green" into "red,b..."; with Length 0,
            // truncation is off.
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
