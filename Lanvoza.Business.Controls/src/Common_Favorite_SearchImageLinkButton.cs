/*
 * An image link button whose constructor sets its ID to TagID and whose caption, if still empty
 * when the page renders, is filled from the global resource class Favorites under the key
 * IDS_Button_Search.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Common;


namespace Lanvoza.Business.Controls
{
	public class Common_Favorite_SearchImageLinkButton : ImageLinkButton
	{
		public const string TagID = "btn_Common_Favorite_SearchBotton";

		public Common_Favorite_SearchImageLinkButton()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get
			{
				return base.ID;
			}
			// The setter ignores every value, so markup or code cannot rename the control after
			// construction.
			set
			{
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (string.IsNullOrEmpty(this.Text))
			{
				// This only runs when no caption was set beforehand, so text from markup or code
				// takes priority over the resource.
				this.Text = (string)HttpContext.GetGlobalResourceObject("Favorites", "IDS_Button_Search");
			}
			base.Render(writer);
		}
	}
}
