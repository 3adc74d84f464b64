/*
 * Validates one control on the server as a page validator: OnInit adds it to Page.Validators and
 * OnUnload removes it. Validate finds the target, reads its text or selected value, and passes it
 * to Check, which returns null or a message. The message and IsValid are kept in fields, not in
 * ViewState, so they last only for the current request. Render writes the encoded message only
 * after a failed validation.
 */
namespace Lanvoza.Web.Validator
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Checks the control named by ControlToValidate: an empty value fails unless Nullable,
    /// otherwise every rule in Validators must hold. Takes part in Page.Validate, and shows the
    /// message of the first failed rule where it stands.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class ValidateTarget : WebControl, IValidator
    {
        /// <summary>
        /// Filled from inner markup. Order matters, because Check stops at the first failing rule.
        /// </summary>
        private readonly List<ClientValidator> validators = new List<ClientValidator>();
        private bool isValid = true;
        private string errorMessage;

        public ValidateTarget()
            : base(HtmlTextWriterTag.Span)
        {
        }

        public string ControlToValidate
        {
            get
            {
                return (string) this.ViewState["ControlToValidate"];
            }
            set
            {
                this.ViewState["ControlToValidate"] = value;
            }
        }

        public bool Nullable
        {
            get
            {
                return (this.ViewState["Nullable"] != null) && (bool) this.ViewState["Nullable"];
            }
            set
            {
                this.ViewState["Nullable"] = value;
            }
        }

        /// <summary>
        /// Shown when the value is empty and Nullable is false.
        /// </summary>
        public string NullToDisplay
        {
            get
            {
                return (string) this.ViewState["NullToDisplay"];
            }
            set
            {
                this.ViewState["NullToDisplay"] = value;
            }
        }

        public string ValidationGroup
        {
            get
            {
                return (string) this.ViewState["ValidationGroup"] ?? string.Empty;
            }
            set
            {
                this.ViewState["ValidationGroup"] = value;
            }
        }

        [PersistenceMode(PersistenceMode.InnerProperty), Browsable(false)]
        public List<ClientValidator> Validators
        {
            get
            {
                return this.validators;
            }
        }

        public bool IsValid
        {
            get
            {
                return this.isValid;
            }
            set
            {
                this.isValid = value;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }
            set
            {
                this.errorMessage = value;
            }
        }

        /// <summary>
        /// Null when the value passes, else the message to show.
        /// </summary>
        public string Check(string value)
        {
            // Whitespace counts as empty, e.g. "  " with Nullable false returns NullToDisplay, or
            // an empty string when that is unset; empty is still non-null, so it fails.
            if (string.IsNullOrEmpty(value) || (value.Trim().Length == 0))
            {
                if (this.Nullable)
                {
                    return null;
                }
                return this.NullToDisplay ?? string.Empty;
            }
            foreach (ClientValidator validator in this.validators)
            {
                if (!validator.IsValid(value))
                {
                    // An empty string instead of a null message keeps this a failure, since only
                    // null means success.
                    return validator.ErrorMessage ?? string.Empty;
                }
            }
            return null;
        }

        public void Validate()
        {
            // FindControl searches the naming container, so ControlToValidate is the target's ID
            // within that container, not its ClientID.
            Control target = string.IsNullOrEmpty(this.ControlToValidate) ? null : this.NamingContainer.FindControl(this.ControlToValidate);
            // A missing or hidden target counts as valid; any earlier message stays in
            // errorMessage but is not rendered.
            if ((target == null) || !target.Visible)
            {
                this.isValid = true;
                return;
            }
            string value = null;
            ITextControl text = target as ITextControl;
            if (text != null)
            {
                value = text.Text;
            }
            // Any other control type leaves value null, which Check treats as empty.
            ListControl list = target as ListControl;
            if (list != null)
            {
                value = list.SelectedValue;
            }
            this.errorMessage = this.Check(value);
            this.isValid = this.errorMessage == null;
        }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            // Page.Validate iterates Page.Validators, so this registration is what makes the page
            // call Validate and include IsValid in Page.IsValid.
            this.Page.Validators.Add(this);
        }

        protected override void OnUnload(System.EventArgs e)
        {
            if (this.Page != null)
            {
                this.Page.Validators.Remove(this);
            }
            base.OnUnload(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // An empty message from Check marks the control invalid but renders nothing, e.g. an
            // empty value with no NullToDisplay.
            if (!this.isValid && !string.IsNullOrEmpty(this.errorMessage))
            {
                this.AddAttributesToRender(writer);
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.Write(HttpUtility.HtmlEncode(this.errorMessage));
                writer.RenderEndTag();
            }
        }
    }
}
