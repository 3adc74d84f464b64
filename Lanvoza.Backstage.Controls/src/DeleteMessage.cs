/*
 * Admin confirmation panel that shows a caller-supplied Message in the skin's lblDeleleaffirmText
 * literal. It inherits the admin access check but not the frame script. The text is written only
 * on the first request, only when the literal exists and Message is non-empty; otherwise the
 * skin's own text stays.
 */
namespace Lanvoza.Backstage.Controls
{
    using System;
    using System.Web.UI.WebControls;

    public class DeleteMessage : AdminTemplatedWebControl
    {
        private Literal lblDeleleaffirmText;
        private string message;

        /// <summary>
        /// Must be set before AttachChildControls runs, for example from page markup, to appear.
        /// </summary>
        public string Message
        {
            get
            {
                return this.message;
            }
            set
            {
                this.message = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Skin-DeleteMessage.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.lblDeleleaffirmText = (Literal) this.FindControl("lblDeleleaffirmText");
            if (((!base.Page.IsPostBack && (this.lblDeleleaffirmText != null)) && !string.IsNullOrEmpty(this.Message)))
            {
                this.lblDeleleaffirmText.Text = this.Message;
            }
        }
    }
}
