/*
 * Maximum-price text box that Common_CutdownSearch finds by TagID. Its Item property parses the
 * box into MaxSalePrice.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
	public class Private_CutdownSearch_Price2 : TextBox
	{
		public const string TagID = "txt_Private_CutdownSearch_Price2";

		public Private_CutdownSearch_Price2()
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
