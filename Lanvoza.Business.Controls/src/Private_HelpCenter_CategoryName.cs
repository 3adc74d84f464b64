/*
 * A Label that takes the Name field of the current data item as its text and shortens it at render
 * time to Length characters plus TextDot. Because it is a Label, it carries the CssClass that
 * Common_HelpCenter_HelpClass sets from its Style.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System;
using Lanvoza.SystemServices;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
    public class Private_HelpCenter_CategoryName : Label
    {
        public const string TagID = "lit_Private_HelpCenter_CategoryName";

        public Private_HelpCenter_CategoryName()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void OnDataBinding(EventArgs e)
        {
            object helpName = DataBinder.Eval(this.Page.GetDataItem(), "Name");
            // The cast requires Name to be a string. A null or DBNull value leaves Text unchanged.
            if (helpName != null && helpName != System.DBNull.Value)
                this.Text = (string)helpName;

            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // A Length of 0 or less turns shortening off. Example: with Length 5, the text
            // "Returns Policy" renders as "Retur...". Text of 5 characters or fewer is left whole.
            if (this.Length > 0 && this.Length < this.Text.Length)
                this.Text = this.Text.Substring(0, this.length) + this.TextDot;

            base.Render(writer);
        }

        int length;
        public int Length
        {
            get { return this.length; }
            set { this.length = value; }
        }

        string textDot = "...";
        public string TextDot
        {
            get { return this.textDot; }
            set { this.textDot = value; }
        }
    }
}
