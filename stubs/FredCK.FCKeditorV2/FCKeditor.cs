// Stand-in for the FCKeditor 2 server control (FredCK.FCKeditorV2.FCKeditor): the editor's plainest working form, a
// textarea whose HTML text posts back into Value.
namespace FredCK.FCKeditorV2
{
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [DefaultProperty("Value")]
    [ValidationProperty("Value")]
    [ToolboxData("<{0}:FCKeditor runat=\"server\"></{0}:FCKeditor>")]
    public class FCKeditor : WebControl, IPostBackDataHandler
    {
        public FCKeditor()
            : base(HtmlTextWriterTag.Textarea)
        {
        }

        /// <summary>
        /// The HTML text being edited.
        /// </summary>
        [DefaultValue("")]
        public string Value
        {
            get { return (string)this.ViewState["Value"] ?? string.Empty; }
            set { this.ViewState["Value"] = value; }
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
            // value's own first line break.
            writer.WriteLine();
            writer.Write(HttpUtility.HtmlEncode(this.Value));
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || posted == this.Value)
            {
                return false;
            }
            this.Value = posted;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}
