/*
 * Button with the fixed ID btn_Private_Consignee_DeleteButton whose caption, when empty at render
 * time, comes from the UserShippingAddresses resource IDS_Button_Delete.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Private_Consignee_DeleteButton : System.Web.UI.WebControls.Button
	{
		public Private_Consignee_DeleteButton()
		{
			base.ID = TagID;
		}
		public const string TagID = "btn_Private_Consignee_DeleteButton";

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
			// Text set in markup or code is kept; only empty Text is filled from the resource.
			if (string.IsNullOrEmpty(base.Text))
			{
				base.Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Delete");
			}
			base.Render(writer);
		}
	}
}
