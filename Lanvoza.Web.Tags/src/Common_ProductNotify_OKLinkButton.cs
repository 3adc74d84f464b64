/*
 * LinkButton form of the product-notify OK control, sharing its TagID with the other two forms and
 * taking IDS_Button_OK from ProductConsultations when its caption is empty.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
	public class Common_ProductNotify_OKLinkButton:LinkButton
	{
		public Common_ProductNotify_OKLinkButton()
		{
			base.ID=TagID;
		}

		public const string TagID = "txt_Common_ProductNotify_OKButton";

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
			// Any caption set before rendering is kept; only a null or empty Text is replaced.
			if (string.IsNullOrEmpty(Text))
			{
				Text= (string)HttpContext.GetGlobalResourceObject("ProductConsultations","IDS_Button_OK");
			}
			base.Render(writer);
		}
	}
}
