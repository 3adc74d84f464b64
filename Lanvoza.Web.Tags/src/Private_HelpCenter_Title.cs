/*
 * A Literal that takes its text from the bound record's "Title" field. When Length is positive and
 * shorter than the text, it renders only the first Length characters followed by TextDot. The ID
 * stays fixed to TagID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_HelpCenter_Title : Literal
    {
        public const string TagID = "lit_Private_HelpCenter_Title";
        int length = 0;
        string textDot = "...";

        public Private_HelpCenter_Title()
        {
            base.ID = Private_HelpCenter_Title.TagID;
        }

        protected override void OnDataBinding(EventArgs e)
        {
            // This works only while a data-bound container is binding, because Page.GetDataItem
            // throws outside one; the field must be a string.
            object title = DataBinder.Eval(this.Page.GetDataItem(), "Title");
            if (title != null && title != DBNull.Value)
                Text = (string)title;
            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // For example, Length 4 with "Returns" prints "Retu..."; a Length of 0 or below, or
            // text of at most Length characters, is left whole.
            if (Length > 0 && Length < Text.Length)
            {
                Text = Text.Substring(0, length) + TextDot;
            }
            base.Render(writer);
        }

        /// <summary>
        /// 重写ID
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            { }
        }

        /// <summary>
        /// 获取或设置截字长度，默认不截字
        /// </summary>
        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// 获取或设置截取后的文本显示，如"..."
        /// </summary>
        public string TextDot
        {
            get { return textDot; }
            set { textDot = value; }
        }

    }
}
