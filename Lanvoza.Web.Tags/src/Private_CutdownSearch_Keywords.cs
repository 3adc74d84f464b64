/*
 * Text box found by Common_CutdownSearch under txt_Private_CutdownSearch_Keywords; it is the
 * source of KeyWords and Item.Keywords.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;

namespace Lanvoza.Web.Tags
{
	public class Private_CutdownSearch_Keywords : TextBox
	{
		public Private_CutdownSearch_Keywords()
		{
			base.ID = TagID;
		}
		public const string TagID = "txt_Private_CutdownSearch_Keywords";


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
	}
}
