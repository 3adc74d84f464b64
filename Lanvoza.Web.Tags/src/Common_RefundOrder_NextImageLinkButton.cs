/*
 * ImageLinkButton sharing the refund Next TagID, defaulting an empty caption to the
 * IDS_Button_Next entry of the RefundOrders resources.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Common_RefundOrder_NextImageLinkButton :ImageLinkButton
	{
		public Common_RefundOrder_NextImageLinkButton()
		{
			base.ID=TagID;
		}

		public const string TagID = "btn_Common_RefundOrder_NextButton";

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
			// The lookup only happens when Text is null or empty at render time.
			if (string.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("RefundOrders", "IDS_Button_Next");
			}
			base.Render(writer);
		}
	}
}
