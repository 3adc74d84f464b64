/*
 * Text box for a consignee street whose ID is fixed to txt_Common_Consignee_Street, because the
 * constructor sets it and the ID setter ignores assignments.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Customers.Components;
using System.Web;
using Lanvoza.SystemServices.Core;
namespace Lanvoza.Web.Tags 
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
			}
		}

		public Common_Consignee_Street()
		{
			base.ID = TagID;
		}

	}
}
