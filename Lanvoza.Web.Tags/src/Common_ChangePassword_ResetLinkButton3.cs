/*
 * LinkButton sharing its fixed ID with Common_ChangePassword_ResetButton3. With no Text it shows
 * the "UpdatePassword" resource "IDS_Button_Clear" when rendered.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_ChangePassword_ResetLinkButton3 : LinkButton
	{
		public const string TagID = "btn_Common_ChangePassword_ResetButton3";
		
		public Common_ChangePassword_ResetLinkButton3():base()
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
			// Filled after view state is saved, so the fallback is applied anew on each render.
			if (string.IsNullOrEmpty(Text))
			{
				Text = (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Button_Clear");
			}
			base.Render(writer);
		}
	}
}
