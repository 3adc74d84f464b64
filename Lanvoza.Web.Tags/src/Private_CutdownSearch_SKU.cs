/*
 * Text box found by Common_CutdownSearch as txt_Private_CutdownSearch_SKU; it is seeded from the
 * SKU query value and feeds Item.SKU.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;

namespace Lanvoza.Web.Tags
{
	public class Private_CutdownSearch_SKU : TextBox
	{
		public Private_CutdownSearch_SKU()
		{
			base.ID = TagID;
		}
		public const string TagID = "txt_Private_CutdownSearch_SKU";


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
