/*
 * Literal whose ID is pinned to TagID. Later assignments to ID, including from markup, are
 * ignored.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
	public class Common_Favorite_Count : Literal
	{
		public const string TagID = "txt_Common_Favorite_Count";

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

		public Common_Favorite_Count()
		{
			base.ID = TagID;
		}
	}
}
