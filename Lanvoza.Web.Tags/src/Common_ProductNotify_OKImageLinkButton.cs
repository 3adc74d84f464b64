/*
 * ImageLinkButton form of the product-notify OK control: it uses the same TagID string as the
 * Button and LinkButton forms, ignores later ID assignments and fills an empty Text from
 * ProductConsultations.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Common_ProductNotify_OKImageLinkButton : ImageLinkButton
	{
		public Common_ProductNotify_OKImageLinkButton()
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
			// The resource text is used only when Text is null or empty at render time.
			if (string.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("ProductConsultations","IDS_Button_OK");
			}
			base.Render(writer);
		}
	}
}
