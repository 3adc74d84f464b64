/*
 * Text box whose ID always reads as TagID, because the constructor sets it and the ID setter drops
 * new values.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_ProductNotify_Email : TextBox
	{
		public Common_ProductNotify_Email()
		{
			base.ID=TagID;
		}
		public const string TagID = "txt_Common_ProductNotify_Email";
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
