/*
 * Shows a localized caption for a MailPriority held in view state. The caption comes from
 * "Utilty_MailPriorityLabel_" keys in the global "Resources" file. Text is reassigned on every
 * render.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;

namespace Lanvoza.Backstage.Controls
{
	public class MailPriorityLabel : System.Web.UI.WebControls.Label
	{
		public MailPriority MailPrioritys
		{
			get
			{
				if(this.ViewState["MailPriority"] == null)
				{
					// An unset priority reads as Low, so it shows the same caption as an explicit
					// Low.
					return MailPriority.Low;
				}

				return (MailPriority)this.ViewState["MailPriority"];
			}
			set
			{
				this.ViewState["MailPriority"] = value;
			}
		}
		protected override void Render(HtmlTextWriter writer)
		{
			switch(MailPrioritys)
			{
				// Low maps to Text1, Normal to Text2 and High to Text3.
				case MailPriority.Low:
					this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_MailPriorityLabel_Text1");
					break;
				case MailPriority.Normal:
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_MailPriorityLabel_Text2");
					break;
				case MailPriority.High:
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_MailPriorityLabel_Text3");
					break;
				// Reached only by an integer outside the enum's named values that was cast to
				// MailPriority.
				default:
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_MailPriorityLabel_TextOther");
					break;
			}
			base.Render (writer);
		}
	}
}
