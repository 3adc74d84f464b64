/*
 * A Literal that takes the Title field of the current data item as its text and shortens it at
 * render time to Length characters followed by TextDot.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_HelpCenter_Title : Literal
    {
        public const string TagID = "lit_Private_HelpCenter_Title";

        public Private_HelpCenter_Title()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void OnDataBinding(System.EventArgs e)
        {
            //获取帮助标题行
            object helpTitle = DataBinder.Eval(this.Page.GetDataItem(), "Title");
            // The cast requires Title to be a string. A null or DBNull value leaves Text
            // unchanged.
            if (helpTitle != null && helpTitle != System.DBNull.Value)
                this.Text = (string)helpTitle;

            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // A Length of 0 or less turns shortening off. Example: with Length 8, "Tracking your
            // order" renders as "Tracking...". Text of 8 characters or fewer is left whole.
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
