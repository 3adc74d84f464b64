/*
 * Link-button form of the favorite delete button. It has the same TagID and the same ignored ID
 * setter, and the Favorites label is used only when Text is empty.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

namespace Lanvoza.Business.Controls
{
	public class Common_Favorite_DeleteLinkButton : LinkButton
	{
		public const string TagID = "btn_Common_Favorite_DeleteButton";

		public Common_Favorite_DeleteLinkButton() { 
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
		// Text given in markup is kept unchanged.
		if (string.IsNullOrEmpty(Text))
		{
			Text = (string)HttpContext.GetGlobalResourceObject("Favorites", "IDS_Button_DeleteSelect");
		}

		base.Render(writer);
	}
	}
}
