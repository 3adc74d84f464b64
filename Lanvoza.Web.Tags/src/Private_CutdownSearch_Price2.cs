/*
 * Text box found by Common_CutdownSearch as txt_Private_CutdownSearch_Price2; its text becomes
 * Item.MaxSalePrice and is seeded from maxprice.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Private_CutdownSearch_Price2 : TextBox
	{
		public Private_CutdownSearch_Price2()
		{
			base.ID = TagID;
		}
		public const string TagID = "txt_Private_CutdownSearch_Price2";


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
