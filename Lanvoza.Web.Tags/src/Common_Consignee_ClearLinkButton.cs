/*
 * LinkButton with a fixed ID. When its Text is empty at render, it shows the
 * "UserShippingAddresses" global resource key "IDS_Button_Clear".
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// …Ë÷√◊È∫œø⁄¡¥Ω””Ó ±»°œ˚µ»¡¥Ω””Ó
	/// </summary>
	public class Common_Consignee_ClearLinkButton : LinkButton
	{
		/// <summary>
		/// Same value as the TagID of Common_Consignee_ClearImageLinkButton, so FindControl with
		/// this ID matches either one.
		/// </summary>
		public const string TagID = "btn_Common_Consignee_ClearButton";
		
		public Common_Consignee_ClearLinkButton():base()
		{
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
			}
		}
		
		protected override void Render(HtmlTextWriter writer)
		{
			// Filled after view state is saved, so it is looked up again on each render.
			if (string.IsNullOrEmpty(Text))
			{
				Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Clear");
			}
			base.Render(writer);
		}
	}
}
