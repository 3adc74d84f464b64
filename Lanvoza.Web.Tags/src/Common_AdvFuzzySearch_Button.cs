/*
 * Search button whose ID is pinned to its TagID, with an ID setter that ignores every assignment.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_AdvFuzzySearch_Button : System.Web.UI.WebControls.Button
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "btn_Common_AdvFuzzySearch_Button";

		public Common_AdvFuzzySearch_Button()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }
	}
}
