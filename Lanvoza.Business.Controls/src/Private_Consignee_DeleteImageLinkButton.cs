/*
 * Image link button for deleting an address. Its TagID matches the delete link button, not
 * Private_Consignee_DeleteButton. ID assignments are ignored, and an empty label falls back to the
 * delete resource.
 */
using Lanvoza.Web.Controls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
	public class Private_Consignee_DeleteImageLinkButton : ImageLinkButton
	{
		public const string TagID = "btn_Common_Consignee_DeleteButton";

		public Private_Consignee_DeleteImageLinkButton() { 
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
		if (string.IsNullOrEmpty(this.Text))
		{
			this.Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Delete");
		}

		base.Render(writer);
	}
	}
}
