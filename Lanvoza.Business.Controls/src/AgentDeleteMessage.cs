/*
 * A delete confirmation view that writes the caller-supplied Message into a literal in its skin on
 * the first request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 资讯分销商-消息-删除消息示意控件
    /// </summary>
    public class AgentDeleteMessage : AgentTemplatedWebControl
    {
        private Literal lblDeleleaffirmText;
        /// <summary>
        /// Backing text for Message. It must be assigned before AttachChildControls runs in order
        /// to be shown.
        /// </summary>
        private string message;
        /// <summary>
        /// 获取或设置要删除的信息
        /// </summary>
        public string Message
        {
            get { return this.message; }
            set { this.message = value; }
        }

        protected override void OnInit(EventArgs e)
        {

            if (null == SkinName)
            {
                ExternalSkinFileName = "Agent/Skin-AgentDeleteMessage.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            } 

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.lblDeleleaffirmText = (Literal)this.FindControl("lblDeleleaffirmText");
            
            // The text is written only on a non-postback request, only when the skin contains the
            // literal, and only when Message is non-empty. Otherwise the literal is left as the
            // skin defines it.
            if (!this.Page.IsPostBack && this.lblDeleleaffirmText != null && !string.IsNullOrEmpty(this.Message))
            {
                this.lblDeleleaffirmText.Text = this.Message;
            }
        }
    }
}
