namespace Lanvoza.Web.Controls
{
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// TextBox whose Enter key clicks the button named by Button (an ID in the same naming
    /// container) instead of submitting the form's first button.
    /// </summary>
    public class DefaultButtonTextBox : TextBox
    {
        public string Button
        {
            get
            {
                return (string) this.ViewState["Button"];
            }
            set
            {
                this.ViewState["Button"] = value;
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.Button))
            {
                Control button = (this.NamingContainer == null) ? null : this.NamingContainer.FindControl(this.Button);
                string clientId = (button == null) ? this.Button : button.ClientID;
                string script = string.Format(CultureInfo.InvariantCulture, "if(event.keyCode==13){{var b=document.getElementById('{0}');if(b){{b.click();}}return false;}}", clientId);
                writer.AddAttribute("onkeydown", script);
            }
            base.AddAttributesToRender(writer);
        }
    }
}
