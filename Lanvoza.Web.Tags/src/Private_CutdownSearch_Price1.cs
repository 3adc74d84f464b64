/*
 * Text box found by Common_CutdownSearch as txt_Private_CutdownSearch_Price1; its text becomes
 * Item.MinSalePrice and is seeded from minprice.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;

namespace Lanvoza.Web.Tags
{
	public class Private_CutdownSearch_Price1 : TextBox
	{
		public Private_CutdownSearch_Price1()
		{
			base.ID = TagID;
		}

		public const string TagID = "txt_Private_CutdownSearch_Price1";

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
