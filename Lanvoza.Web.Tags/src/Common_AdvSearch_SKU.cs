/*
 * Text box capped at 100 characters through MaxLength, whose ID is pinned to TagID; the overridden
 * ID setter discards assignments.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_AdvSearch_SKU : TextBox
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "txt_Common_AdvSearch_SKU";

		public Common_AdvSearch_SKU()
		{
			base.ID = TagID;
			this.MaxLength = 100;
		}

		public override string ID { get { return base.ID; } set { } }
	}
}
