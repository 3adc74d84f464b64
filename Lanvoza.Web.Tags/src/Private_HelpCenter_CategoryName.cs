/*
 * A Label that takes its text from the bound record's "Name" field. When Length is positive, it
 * cuts the text to that many characters at render time and appends TextDot. The ID stays fixed to
 * TagID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Private_HelpCenter_CategoryName : Label
    {
        public const string TagID = "lit_Private_HelpCenter_CategoryName";
        int length = 0;
        string textDot = "...";

        public Private_HelpCenter_CategoryName()
        {
            base.ID = Private_HelpCenter_CategoryName.TagID;
        }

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
        /// Label控件不直接支持数据绑定，通过重写OnDataBinding方法实现绑定
        /// </summary>
        protected override void OnDataBinding(EventArgs e)
        {
            // This needs a data-binding context, such as a repeater item; outside one,
            // Page.GetDataItem throws.
            object categoryName = DataBinder.Eval(this.Page.GetDataItem(), "Name");
            // The cast requires Name to be a string, and a null or DBNull value leaves the Text
            // unchanged.
            if (categoryName != null && categoryName != DBNull.Value)
                base.Text = (string)categoryName;
            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // For example, Length 5 and text "Shipping rules" (14 characters) render "Shipp...",
            // while Length 0, a negative Length or text no longer than Length render as is.
            if (Length > 0 && Length < base.Text.Length)
            {
                base.Text = base.Text.Substring(0, length) + TextDot;
            }
            base.Render(writer);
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
