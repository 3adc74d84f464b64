/*
 * Literal whose ID stays TagID; the constructor sets it and the overridden setter ignores
 * reassignment.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_RefundOrder_OrderNumberShow : Literal 
	{
		public Common_RefundOrder_OrderNumberShow()
		{
			base.ID=TagID;
		}

		public const string TagID = "lit_Common_RefundOrder_OrderNumberShow";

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
