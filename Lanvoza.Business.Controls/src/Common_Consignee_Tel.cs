/*
 * Text box for the consignee telephone whose ID is pinned to TagID. Later assignments to ID are
 * ignored.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
	public class Common_Consignee_Tel : TextBox
	{
		public const string TagID = "txt_Common_Consignee_Tel";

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

		public Common_Consignee_Tel()
		{
			base.ID = TagID;
		}
	}
}
