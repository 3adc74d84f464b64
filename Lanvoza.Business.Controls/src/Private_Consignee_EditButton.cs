/*
 * Push button for editing a shipping address, with its ID pinned to TagID. An empty Text gets the
 * UserShippingAddresses edit label when rendering.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

namespace Lanvoza.Business.Controls
{
	public class Private_Consignee_EditButton : Button
	{
		public const string TagID = "btn_Common_Consignee_EditButton";

		public Private_Consignee_EditButton() { 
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
		// Set during Render, so the fallback is not kept in view state and is looked up each
		// request.
		if (string.IsNullOrEmpty(Text))
		{
			Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Edit");
		}

		base.Render(writer);
	}
	}
}
