/*
 * LinkButton sharing the ID btn_Common_Consignee_SaveButton with the other save controls, its ID
 * setter ignoring assignments.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Common_Consignee_SaveLinkButton : LinkButton
	{
		public Common_Consignee_SaveLinkButton()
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
			// Empty Text is replaced by the UserShippingAddresses resource IDS_Button_Save just
			// before rendering.
			if (string.IsNullOrEmpty(base.Text))
			{
				base.Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Save");
			}
			base.Render(writer);
		}
	}
}
