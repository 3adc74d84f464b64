/*
 * ImageLinkButton with the fixed ID btn_Common_Consignee_DeleteButton, the same ID as the delete
 * LinkButton and different from the delete Button's ID.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Private_Consignee_DeleteImageLinkButton : Lanvoza.Web.Controls.ImageLinkButton
	{
		public Private_Consignee_DeleteImageLinkButton()
		{
			base.ID = TagID;
		}
		public const string TagID = "btn_Common_Consignee_DeleteButton";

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
			// Empty Text falls back to the UserShippingAddresses resource IDS_Button_Delete before
			// the base control renders.
			if (string.IsNullOrEmpty(base.Text))
			{
				base.Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Delete");
			}
			base.Render(writer);
		}
	}
}
