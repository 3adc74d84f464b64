/*
 * Text box whose ID stays at TagID: the constructor sets it and the overridden setter discards any
 * ID assigned later.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_OrderManage_OrderNumber : TextBox 
	{
		public Common_OrderManage_OrderNumber()
		{
			base.ID=TagID;
		}
		public const string TagID = "txt_Common_OrderManage_OrderNumber";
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
