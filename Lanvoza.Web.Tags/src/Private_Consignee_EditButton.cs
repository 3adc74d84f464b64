/*
 * Button with the fixed ID btn_Common_Consignee_EditButton whose caption, when empty at render
 * time, comes from the UserShippingAddresses resource IDS_Button_Edit.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Private_Consignee_EditButton : System.Web.UI.WebControls.Button
	{
		public Private_Consignee_EditButton()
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
			// An explicit Text is kept; the resource lookup happens only while Text is empty.
			if (string.IsNullOrEmpty(base.Text))
			{
				base.Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Edit");
			}
			base.Render(writer);
		}
	}
}
