/*
 * Text box whose ID is pinned to TagID in the constructor; the overridden ID setter discards any
 * other value.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_AdvSearch_Price1 : TextBox
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "txt_Common_AdvSearch_Price1";

		public Common_AdvSearch_Price1()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }
	}
}
