// Stand-in for the KindEditor server control (kindeditor.Net.KindeditorControl): the editor's plainest working form, a
// textarea whose HTML text posts back into Text.
namespace kindeditor.Net
{
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [DefaultProperty("Text")]
    [ValidationProperty("Text")]
    [ToolboxData("<{0}:KindeditorControl runat=\"server\"></{0}:KindeditorControl>")]
    public class KindeditorControl : WebControl, IPostBackDataHandler
    {
        public KindeditorControl()
            : base(HtmlTextWriterTag.Textarea)
        {
        }

        /// <summary>
        /// The HTML text being edited.
        /// </summary>
        [DefaultValue("")]
        public string Text
        {
            get { return (string)this.ViewState["Text"] ?? string.Empty; }
            set { this.ViewState["Text"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Rows, "10");
            writer.AddAttribute(HtmlTextWriterAttribute.Cols, "80");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // A browser drops one newline right after <textarea>, so one is written to keep the
            // text's own first line break.
            writer.WriteLine();
            writer.Write(HttpUtility.HtmlEncode(this.Text));
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || posted == this.Text)
            {
                return false;
            }
            this.Text = posted;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}
