/*
 * Renders an input of type button whose onclick opens Url in window.showModalDialog at DialogWidth
 * by DialogHeight pixels and returns false, with Text, Url and both sizes kept in view state.
 */
namespace Lanvoza.Web.Controls
{
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Button that opens Url in a modal dialog instead of posting back.
    /// </summary>
    public class ModalButton : WebControl
    {
        public ModalButton()
            : base(HtmlTextWriterTag.Input)
        {
        }

        public string Url
        {
            get
            {
                return (string) this.ViewState["Url"];
            }
            set
            {
                this.ViewState["Url"] = value;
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

        public int DialogWidth
        {
            get
            {
                // Without a stored value the dialog is 600 pixels wide; DialogHeight likewise
                // defaults to 400.
                return (this.ViewState["DialogWidth"] == null) ? 600 : (int) this.ViewState["DialogWidth"];
            }
            set
            {
                this.ViewState["DialogWidth"] = value;
            }
        }

        public int DialogHeight
        {
            get
            {
                return (this.ViewState["DialogHeight"] == null) ? 400 : (int) this.ViewState["DialogHeight"];
            }
            set
            {
                this.ViewState["DialogHeight"] = value;
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // Type button means the input does not submit the form by itself.
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, this.Text ?? string.Empty);
            // The url is JavaScript-encoded because it sits inside a single-quoted string, and a
            // null Url becomes empty; with the default sizes the features read
            // dialogWidth:600px;dialogHeight:400px.
            string script = string.Format(CultureInfo.InvariantCulture, "window.showModalDialog('{0}', window, 'dialogWidth:{1}px;dialogHeight:{2}px;status:no;help:no');return false;", HttpUtility.JavaScriptStringEncode(this.Url ?? string.Empty), this.DialogWidth, this.DialogHeight);
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, script);
            // Called last, so the base adds the control's own attributes, such as id, class and
            // style, to the same input tag.
            base.AddAttributesToRender(writer);
        }
    }
}
