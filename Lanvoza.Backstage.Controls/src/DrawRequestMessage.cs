/*
 * Framed admin panel that shows the RefuseMessage text in the skin's lblDeleleaffirmText literal
 * on the first request. It applies the admin access check and registers the frame script. When the
 * literal is missing or RefuseMessage is null or empty, the skin's text is left unchanged, and
 * postbacks never rewrite it.
 */
namespace Lanvoza.Backstage.Controls
{
    using System;
    using System.Web.UI.WebControls;

    public class DrawRequestMessage : AdminFramedTemplatedWebControl
    {
        private Literal lblDeleleaffirmText;
        private string refuseMessage;

        /// <summary>
        /// Must be set before child controls are attached for the message to appear.
        /// </summary>
        public string RefuseMessage
        {
            get
            {
                return this.refuseMessage;
            }
            set
            {
                this.refuseMessage = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Skin-DrawRequestMessage.ascx";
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
            if (((!base.Page.IsPostBack && (this.lblDeleleaffirmText != null)) && !string.IsNullOrEmpty(this.RefuseMessage)))
            {
                this.lblDeleleaffirmText.Text = this.RefuseMessage;
            }
        }
    }
}
