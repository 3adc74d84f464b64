/*
 * Region drop-down derived from RegionsInfoDropDownList whose ID is fixed to
 * drop_Common_Consignee_Zone, because the constructor sets it and the setter ignores assignments.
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
	public class Common_Consignee_Zone : RegionsInfoDropDownList
	{

		public const string TagID = "drop_Common_Consignee_Zone";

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

		public Common_Consignee_Zone()
		{
			base.ID = TagID;
		}

	}
}
