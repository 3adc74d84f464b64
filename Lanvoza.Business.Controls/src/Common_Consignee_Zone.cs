/*
 * Region drop-down built on RegionsSelectWithDropDownList whose ID is pinned to TagID. Any later
 * ID assignment is dropped.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
	public class Common_Consignee_Zone : RegionsSelectWithDropDownList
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
				// nothing
			}
		}

		public Common_Consignee_Zone() {
            base.ID = TagID;
		}
	}
}
