/*
 * A label that shows a localized name for a System.Net.Mail.MailPriority. The priority is kept in
 * view state, so it survives postbacks, and the wording is looked up in the global "Resources"
 * file each time the label renders.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Web.SessionState;

namespace Lanvoza.Web.Management
{
    public class MailPriorityLabel : Label
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // Text is overwritten on every render, so any Text a page sets on this label is
            // replaced by the priority wording.
            switch (MailPrioritys)
            {
                case MailPriority.Low://低
                    Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_MailPriorityLabel_Text1");
                    break;
                case MailPriority.Normal://普通
                    Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_MailPriorityLabel_Text2");
                    break;
                case MailPriority.High://高
                    Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_MailPriorityLabel_Text3");
                    break;
                // MailPriority declares only Low, Normal and High, so this branch is reached only
                // by an out-of-range integer cast to the enum.
                default://其他
                    Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_MailPriorityLabel_TextOther");
                    break;
            }
            base.Render(writer);
        }


        public MailPriority MailPrioritys
        {
            get
            {
                // With nothing stored yet, the label reports Low.
                if (ViewState["MailPriority"] == null)
                {
                    return MailPriority.Low;
                }
                else
                {
                    return (MailPriority)ViewState["MailPriority"];
                }

            }

            set
            {
                ViewState["MailPriority"] = value;
            }
        }
    }
}
