/*
 * Literal for a favorites count whose ID is fixed to txt_Common_Favorite_Count, because the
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
	public class Common_Favorite_Count : Literal
	{

		public const string TagID = "txt_Common_Favorite_Count";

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

		public Common_Favorite_Count()
		{
			base.ID = TagID;
		}


	}
}
