// Stand-in for AJAX Control Toolkit's TabPanel (AjaxControlToolkit.TabPanel): one tab of a TabContainer, its
// ContentTemplate built into the panel so its controls are found through the panel.
namespace AjaxControlToolkit
{
    using System;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    [PersistChildren(false)]
    public class TabPanel : WebControl, INamingContainer
    {
        public TabPanel()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public string HeaderText
        {
            get { return (string)this.ViewState["HeaderText"] ?? string.Empty; }
            set { this.ViewState["HeaderText"] = value; }
        }

        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateInstance(TemplateInstance.Single)]
        public ITemplate ContentTemplate { get; set; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.EnsureChildControls();
        }

        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            if (this.ContentTemplate != null)
            {
                this.ContentTemplate.InstantiateIn(this);
            }
        }

        /// <summary>
        /// Rendered only by its TabContainer, which names the panel's element and tells whether it
        /// is the shown one.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
        }

        internal void RenderPanel(HtmlTextWriter writer, string elementId, bool active)
        {
            if (!this.Visible)
            {
                return;
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, elementId);
            if (!active)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            this.RenderChildren(writer);
            writer.RenderEndTag();
        }
    }
}
