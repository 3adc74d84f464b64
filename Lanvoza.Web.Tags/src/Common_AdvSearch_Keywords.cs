/*
 * Keyword search text box whose ID is pinned to its TagID and whose input is capped at 100
 * characters through MaxLength.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_AdvSearch_Keywords : TextBox
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "txt_Common_AdvSearch_Keywords";

		public Common_AdvSearch_Keywords()
		{
			base.ID = TagID;
			this.MaxLength = 100;
		}

		public override string ID { get { return base.ID; } set { } }
	}
}
