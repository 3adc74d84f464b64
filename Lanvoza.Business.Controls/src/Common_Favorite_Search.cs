/*
 * Text box whose ID is pinned to TagID. Any ID assignment, including from markup, is dropped.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
	public class Common_Favorite_Search : TextBox
	{
		public const string TagID = "txt_Common_Favorite_Search";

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

		public Common_Favorite_Search()
		{
			base.ID = TagID;
		}
	}
}
