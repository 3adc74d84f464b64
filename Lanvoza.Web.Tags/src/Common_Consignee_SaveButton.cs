/*
 * Button with the fixed ID btn_Common_Consignee_SaveButton whose caption, when empty at render
 * time, comes from the UserShippingAddresses resource IDS_Button_Save.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Common_Consignee_SaveButton : System.Web.UI.WebControls.Button
	{
		public Common_Consignee_SaveButton()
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
			// An explicit Text is kept; the resource lookup runs only while Text is still empty.
			if (string.IsNullOrEmpty(base.Text))
			{
				base.Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Save");
			}
			base.Render(writer);
		}
	}
}
