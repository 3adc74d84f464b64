/*
 * LinkButton whose ID is fixed to btn_Common_Consignee_DeleteButton, shared with the delete
 * ImageLinkButton, because the ID setter ignores assignments.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Private_Consignee_DeleteLinkButton : LinkButton
	{
		public Private_Consignee_DeleteLinkButton()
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
			// Only empty Text is replaced, using the UserShippingAddresses resource
			// IDS_Button_Delete.
			if (string.IsNullOrEmpty(base.Text))
			{
				base.Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Delete");
			}
			base.Render(writer);
		}
	}
}
