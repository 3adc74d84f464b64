/*
 * Image link button for saving a consignee. Its ID stays fixed at TagID, and an empty label is
 * filled from the UserShippingAddresses global resources when the button renders.
 */
using Lanvoza.Web.Controls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
	public class Common_Consignee_SaveImageLinkButton : ImageLinkButton
	{
		public const string TagID = "btn_Common_Consignee_SaveButton";

		public Common_Consignee_SaveImageLinkButton() { 
			base.ID = TagID;
		}

		public override string ID
		{
			get
			{
 				 return base.ID;
			}
			set
			{
				// do nothing
			}
		}

	protected override void Render(HtmlTextWriter writer)
	{
		// Text set in markup or code wins. The resource label is only a fallback and is looked up
		// again on every render.
		if (string.IsNullOrEmpty(this.Text))
		{
			this.Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Save");
		}

		base.Render(writer);
	}
	}
}
