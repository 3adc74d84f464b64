/*
 * LinkButton pinned to the shared OrderManage query TagID, whose empty caption is filled from the
 * UserOrders global resources just before it renders.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
	public class Common_OrderManage_QueryLinkButton: LinkButton
	{
		public Common_OrderManage_QueryLinkButton()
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

		protected override void Render(HtmlTextWriter writer)
		{
			// Only a null or empty Text is replaced, so a caption set in markup or code-behind is
			// kept.
			if (string.IsNullOrEmpty(Text))
			{
				Text = (string)HttpContext.GetGlobalResourceObject("UserOrders", "IDS_Button_Search");
			}
			base.Render(writer);
		}
	}
}
