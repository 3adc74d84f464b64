/*
 * Button with an ID pinned to TagID that shows the IDS_Button_OK entry of the ProductConsultations
 * global resources when no caption was given.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
	public class Common_ProductNotify_OKButton : Button
	{
		public Common_ProductNotify_OKButton()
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
			// Checked at render time so a caption set in markup or code-behind takes precedence
			// over the resource default.
			if (string.IsNullOrEmpty(Text))
			{
				Text = (string)HttpContext.GetGlobalResourceObject("ProductConsultations", "IDS_Button_OK");
			}
			base.Render(writer);
		}
	}
}
