/*
 * LinkButton with its ID pinned to TagID that, before rendering, fills an empty caption from the
 * RefundOrdersConfirm IDS_Button_RefundBak resource.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
	public class Common_RefundOrder_ConFirmBackLinkButton : LinkButton
	{
		public Common_RefundOrder_ConFirmBackLinkButton()
		{
			base.ID=TagID;
		}

		public const string TagID = "btn_Common_RefundOrder_ConFirmBackButton";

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
			// Text set in markup or code before rendering is kept; only a missing caption is
			// filled in.
			if (string.IsNullOrEmpty(Text))
			{
				Text = (string)HttpContext.GetGlobalResourceObject("RefundOrdersConfirm", "IDS_Button_RefundBak");
			}
			base.Render(writer);
		}
	}
}
