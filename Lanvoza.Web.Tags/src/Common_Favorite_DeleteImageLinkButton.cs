/*
 * ImageLinkButton that shares the ID btn_Common_Favorite_DeleteButton with the favorites delete
 * Button, so a lookup by that ID finds whichever one is placed.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Common_Favorite_DeleteImageLinkButton : Lanvoza.Web.Controls.ImageLinkButton
	{
		public Common_Favorite_DeleteImageLinkButton()
		{
			base.ID = TagID;
		}
		public const string TagID = "btn_Common_Favorite_DeleteButton";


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
			// Only an empty Text is replaced, using the Favorites resource
			// IDS_Button_DeleteSelect.
			if (string.IsNullOrEmpty(base.Text))
			{
				base.Text = (string)HttpContext.GetGlobalResourceObject("Favorites", "IDS_Button_DeleteSelect");
			}
			base.Render(writer);
		}
	}
}
