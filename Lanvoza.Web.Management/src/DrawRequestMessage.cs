/*
 * Shows a refusal message in the "lblDeleleaffirmText" literal when the control is first loaded,
 * using whatever RefuseMessage holds at that moment.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    public class DrawRequestMessage : AdminFramedTemplatedWebControl
    {
        #region Event Handling

        /// <remarks>
        /// 创建资源时触发
        /// </remarks>
        protected override void AttachChildControls()
        {
            this.lblDeleleaffirmText = (Literal)this.FindControl("lblDeleleaffirmText");

            if (!Page.IsPostBack)
            {
                // Nothing is written when the literal is missing or the message is null or empty,
                // and postbacks never rewrite it. RefuseMessage must therefore be set before child
                // controls are attached.
                if (lblDeleleaffirmText != null && !string.IsNullOrEmpty(RefuseMessage))
                {
                    this.lblDeleleaffirmText.Text = RefuseMessage;
                }
            }
        }

        #endregion

        #region Events
        private Literal lblDeleleaffirmText;

        private string refuseMessage;

        public string RefuseMessage
        {
            get { return refuseMessage; }
            set { refuseMessage = value; }
        }

        #endregion
    }
}
