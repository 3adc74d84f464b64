/*
 * Literal whose ID is pinned to TagID. ID assignments are ignored, and it adds nothing else to
 * Literal.
 */
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	public class Common_Favorite_FavInfo : Literal
	{
		public const string TagID = "lit_Common_Favorite_FavInfo";

		public Common_Favorite_FavInfo()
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
				// nothing
			}
		}
	}
}
