/*
 * Push button derived from Button that shares TagID with the other reset buttons, so it fills the
 * same slot in Common_CutdownSearch. Its ID is fixed, and it uses the SubCategory reset label when
 * Text is empty.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

namespace Lanvoza.Business.Controls
{
	public class Private_CutdownSearch_ResetImageLinkButton : Button
	{
		public const string TagID = "btn_Private_CutdownSearch_ResetButton";

		public Private_CutdownSearch_ResetImageLinkButton() { 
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
				// do nothing
			}
		}

	protected override void Render(HtmlTextWriter writer)
	{
		// A label set in markup is kept. Only an empty Text is replaced.
		if (string.IsNullOrEmpty(Text))
		{
			Text = (string)HttpContext.GetGlobalResourceObject("SubCategory", "IDS_Button_Reset");
		}

		base.Render(writer);
	}
	}
}
