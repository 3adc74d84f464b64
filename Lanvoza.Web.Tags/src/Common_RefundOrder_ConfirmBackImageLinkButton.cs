/*
 * LinkButton with its ID pinned to the same TagID string as
 * Common_RefundOrder_ConFirmBackLinkButton, defaulting its caption to RefundOrdersConfirm
 * IDS_Button_RefundBak.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
	public class Common_RefundOrder_ConfirmBackImageLinkButton:LinkButton
	{
		public Common_RefundOrder_ConfirmBackImageLinkButton()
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
			// Only a null or empty caption is replaced, and only at render time.
			if (string.IsNullOrEmpty(Text))
			{
				Text = (string)HttpContext.GetGlobalResourceObject("RefundOrdersConfirm", "IDS_Button_RefundBak");
			}
			base.Render(writer);
		}
	}
}
