/*
 * Push button for deleting a shipping address, with its ID pinned to TagID. An empty Text gets the
 * UserShippingAddresses delete label at render time.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

namespace Lanvoza.Business.Controls
{
	public class Private_Consignee_DeleteButton : Button
	{
		public const string TagID = "btn_Private_Consignee_DeleteButton";

		public Private_Consignee_DeleteButton() { 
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
		// Only an empty Text is replaced, so a label set in markup wins.
		if (string.IsNullOrEmpty(Text))
		{
			Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Delete");
		}

		base.Render(writer);
	}
	}
}
