/*
 * LinkButton with the fixed ID btn_Common_Consignee_EditButton whose caption, when empty, comes
 * from the UserShippingAddresses resource IDS_Button_Edit.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Private_Consignee_EditLinkButton : System.Web.UI.WebControls.LinkButton
	{
		public Private_Consignee_EditLinkButton()
		{
			base.ID = TagID;
		}
		public const string TagID = "btn_Common_Consignee_EditButton";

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
			// Text given in markup or code is left as it is.
			if (string.IsNullOrEmpty(base.Text))
			{
				base.Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Edit");
			}
			base.Render(writer);
		}
	}
}
