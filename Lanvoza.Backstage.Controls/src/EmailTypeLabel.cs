/*
 * Shows a localized caption for an email type that is held as a plain string in view state, so it
 * survives postbacks. At render time the string is matched against a fixed set of names, and each
 * name maps to a "Utilty_EmailTypeLabel_" key in the global "Resources" file. Any name that
 * matches no case falls back to the TextOther key, and so does null. Text is reassigned on every
 * render, so any Text a page sets beforehand is replaced.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
namespace Lanvoza.Backstage.Controls
{
	public class EmailTypeLabel : System.Web.UI.WebControls.Label
	{
		/// <summary>
		/// The view state key is the singular "EmailType", not the property name, so any other code
		/// reading view state directly must use that key.
		/// </summary>
		public string EmailTypes
		{
			get
			{
				if(this.ViewState["EmailType"] == null)
				{
					// An unset type comes back as null, and Render treats null like any unknown
					// name.
					return null;
				}

				return (string)this.ViewState["EmailType"];
			}
			set
			{
				this.ViewState["EmailType"] = value;
			}
		}
		protected override void Render(HtmlTextWriter writer)
		{
			// The string switch is an exact, case-sensitive match, so "sendemail" falls to the
			// default. A null string matches no case and also goes to the default.
			switch(EmailTypes)
			{
				// Each case name is the same as its resource key suffix, for example "SendCoupon"
				// maps to "Utilty_EmailTypeLabel_SendCoupon". Adding a type needs both a new case
				// here and a new resource entry.
				case "NewUserAccountCreated":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_NewUserAccountCreated");
					break;
				case "NewUserAccountPending":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_NewUserAccountPending");
					break;
				case "NewUserAccountApproved":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_NewUserAccountApproved");
					break;
				case "NewUserAccountRejected":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_NewUserAccountRejected");
					break;
				case "ForgottenPasswordWithToken":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_ForgottenPasswordWithToken");
					break;
				case "ForgottenPassword":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_ForgottenPassword");
					break;
				case "ChangedPassword":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_ChangedPassword");
					break;
				case "ChangedDealPassword":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_ChangedDealPassword");
					break;
				case "ForgottenDealPassword":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_ForgottenDealPassword");
					break;                
				case "SendEmail":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_SendEmail");
					break;
				case "PrivateMessageNotification":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_PrivateMessageNotification");
					break;
				case "SendCoupon":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_SendCoupon");
					break;
                case "ProductNotify":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_ProductNotify");
                    break;

                case "OrderPay":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_OrderPay");
                    break;
                case "OrderSendGoods":
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_OrderSendGoods");
                    break;

				default:
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_EmailTypeLabel_TextOther");
					break;
			}
			
			// Text is set just before the base render, so the output always reflects the type held
			// at that moment.
			base.Render (writer);
		}
	}
}
