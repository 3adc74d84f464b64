/*
 * Literal that, during data binding, copies the Remark field of the current data item into Text,
 * so it must be bound inside a template item. At render time it trims text longer than a positive
 * Length and appends TextDot.
 */
using System;

namespace Lanvoza.Web.Tags
{
    public class Private_Favorite_ProRem : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_Favorite_ProRem";

        public Private_Favorite_ProRem()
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
            object remark = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), "Remark");
            // A null or DBNull remark leaves the previous Text in place.
            if (remark != null && remark != DBNull.Value)
            {
                Text = (string)remark;
            }
            base.OnDataBinding(e);
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // For example, Length 6 on a 15-character remark renders 6 characters followed by
            // "..."; a remark of up to 6 characters is shown whole.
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
