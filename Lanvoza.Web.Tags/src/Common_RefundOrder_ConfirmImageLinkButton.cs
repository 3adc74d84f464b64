/*
 * ImageLinkButton sharing the refund confirm TagID with the Button and LinkButton forms, whose
 * empty caption is filled from RefundOrdersConfirm IDS_Button_Refund before rendering.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Common_RefundOrder_ConfirmImageLinkButton :ImageLinkButton
	{
		public Common_RefundOrder_ConfirmImageLinkButton()
		{
			base.ID=TagID;
		}

		public const string TagID = "btn_Common_RefundOrder_ConfirmButton";

		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{

			}
		}

		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			// Only a null or empty Text is replaced, so explicit captions are kept.
			if (string.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("RefundOrdersConfirm", "IDS_Button_Refund");
			}
			base.Render(writer);
		}
	}
}
