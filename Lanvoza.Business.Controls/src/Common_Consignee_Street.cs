/*
 * Text box for the consignee street whose ID is pinned to TagID. Assignments to ID, including from
 * markup, are ignored.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
	public class Common_Consignee_Street : TextBox
	{
		public const string TagID = "txt_Common_Consignee_Street";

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

		public Common_Consignee_Street()
		{
			base.ID = TagID;
		}
	}
}
