/*
 * Text box whose ID stays TagID, since the ID setter discards assigned values.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_RefundOrder_Remark : TextBox 
	{
		public Common_RefundOrder_Remark()
		{
			base.ID=TagID;
		}

		public const string TagID = "txt_Common_RefundOrder_Remark";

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
