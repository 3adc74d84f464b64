/*
 * Keyword text box that Common_CutdownSearch finds by TagID and casts to this type. Its ID cannot
 * be changed by assignment.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
	public class Private_CutdownSearch_Keywords : TextBox
	{
		public const string TagID = "txt_Private_CutdownSearch_Keywords";

		public Private_CutdownSearch_Keywords()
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
