/*
 * ImageLinkButton whose ID is pinned to the same TagID string as the OrderManage query Button and
 * LinkButton, with a caption that falls back to a search resource when none is given.
 */
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Common_OrderManage_QueryImageLinkButton :ImageLinkButton
	{
		public Common_OrderManage_QueryImageLinkButton()
		{
			base.ID=TagID;
		}

		public const string TagID = "btn_Common_OrderManage_QueryButton";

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

		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			// Runs at render time, after markup and code have set Text, so their caption wins and
			// only a null or empty one is replaced.
			if (string.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("UserOrders", "IDS_Button_Search");
			}
			base.Render(writer);
		}
	}
}
