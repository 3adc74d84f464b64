/*
 * ImageLinkButton whose fixed ID is the same btn_Common_Consignee_SaveButton used by the save
 * Button and LinkButton, so a lookup by that ID finds whichever one is placed.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Common_Consignee_SaveImageLinkButton : Lanvoza.Web.Controls.ImageLinkButton
	{
		public Common_Consignee_SaveImageLinkButton()
		{
			base.ID = TagID;
		}
		public const string TagID = "btn_Common_Consignee_SaveButton";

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

		protected override void Render(HtmlTextWriter writer)
		{
			// Falls back to the UserShippingAddresses resource IDS_Button_Save only when no Text
			// was given.
			if (string.IsNullOrEmpty(base.Text))
			{
				base.Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Save");
			}
			base.Render(writer);
		}
	}
}
