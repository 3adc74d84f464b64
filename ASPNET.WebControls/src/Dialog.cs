using System;
using System.ComponentModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNET.WebControls
{
    /// <summary>
    /// 对话框。Renders its content in a hidden layer that the client object, a global named after
    /// ID, shows with show() and hides with close(). The header is HeaderTemplate when given,
    /// else Title and a close link. Content keeps the naming scope of the control around the
    /// dialog, so the controls inside are found by ID from there as well.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    [ToolboxData("<{0}:Dialog runat=server></{0}:Dialog>")]
    public class Dialog : ScriptControl
    {
        private DialogContent content;
        private ITemplate headerTemplate;
        private DialogTemplateContainer headerContainer;
        private string title;
        private string closeText = "关闭";
        private DialogAlignType alignment = DialogAlignType.MiddleCentre;
        private bool modal = true;

        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty)]
        public DialogContent Content
        {
            get
            {
                if (this.content == null)
                {
                    this.content = new DialogContent();
                    base.Controls.Add(this.content);
                }
                return this.content;
            }
        }

        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(DialogTemplateContainer))]
        public ITemplate HeaderTemplate
        {
            get { return this.headerTemplate; }
            set { this.headerTemplate = value; }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        public string CloseText
        {
            get { return this.closeText; }
            set { this.closeText = value; }
        }

        /// <summary>
        /// Where show() places the dialog in the window; Default is the middle.
        /// </summary>
        public DialogAlignType Alignment
        {
            get { return this.alignment; }
            set { this.alignment = value; }
        }

        /// <summary>
        /// While shown, a modal dialog covers the page behind it.
        /// </summary>
        public bool Modal
        {
            get { return this.modal; }
            set { this.modal = value; }
        }

        protected override void CreateChildControls()
        {
            if (this.HeaderTemplate != null && this.headerContainer == null)
            {
                this.headerContainer = new DialogTemplateContainer(this);
                this.HeaderTemplate.InstantiateIn(this.headerContainer);
                base.Controls.AddAt(0, this.headerContainer);
            }
            // Content is added when first read; read it here so an empty dialog has one too.
            DialogContent dialogContent = this.Content;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            this.EnsureChildControls();
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
            writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "1000");
            if (!this.Width.IsEmpty)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, this.Width.ToString(CultureInfo.InvariantCulture));
            }
            if (!this.Height.IsEmpty)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Height, this.Height.ToString(CultureInfo.InvariantCulture));
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "dialogHeader");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            if (this.headerContainer != null)
            {
                this.headerContainer.RenderControl(writer);
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "dialogTitle");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.Write(HttpUtility.HtmlEncode(this.Title));
                writer.RenderEndTag();
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "dialogClose");
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:window['" + this.ID + "'].close();");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(HttpUtility.HtmlEncode(this.CloseText));
                writer.RenderEndTag();
            }
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "dialogContent");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            this.Content.RenderControl(writer);
            writer.RenderEndTag();

            writer.RenderEndTag();

            string script = "window['" + this.ID + "'] = new ASPNET_Dialog('" + this.ClientID + "', "
                + ((int)this.Alignment).ToString(CultureInfo.InvariantCulture) + ", " + (this.Modal ? "true" : "false") + ");";
            this.Page.ClientScript.RegisterStartupScript(typeof(Dialog), this.UniqueID, script, true);
        }
    }
}
