namespace Lanvoza.Web.Controls
{
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The result of an action on a page: a box styled as success, warning or error. Hidden until
    /// a message is shown; the message is HTML (the pages put Formatter.FormatErrorMessage's list items in it).
    /// </summary>
    public class StatusMessage : WebControl
    {
        public StatusMessage()
            : base(HtmlTextWriterTag.Div)
        {
            this.Visible = false;
        }

        public bool Success
        {
            get
            {
                return (this.ViewState["Success"] != null) && (bool) this.ViewState["Success"];
            }
            set
            {
                this.ViewState["Success"] = value;
            }
        }

        public bool IsWarning
        {
            get
            {
                return (this.ViewState["IsWarning"] != null) && (bool) this.ViewState["IsWarning"];
            }
            set
            {
                this.ViewState["IsWarning"] = value;
            }
        }

        public string Text
        {
            get
            {
                return (string) this.ViewState["Text"];
            }
            set
            {
                this.ViewState["Text"] = value;
            }
        }

        /// <summary>
        /// "success", "warning" or "error", after any CssClass of the page.
        /// </summary>
        protected virtual string StatusCssClass
        {
            get
            {
                if (this.IsWarning)
                {
                    return "warning";
                }
                return this.Success ? "success" : "error";
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            string css = string.IsNullOrEmpty(this.CssClass) ? this.StatusCssClass : (this.CssClass + " " + this.StatusCssClass);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write(this.Text);
        }
    }
}
