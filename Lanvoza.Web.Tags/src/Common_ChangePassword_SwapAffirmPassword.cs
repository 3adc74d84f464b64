/*
 * Text box whose ID is always TagID: the constructor sets it and the ID setter discards any other
 * value.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_ChangePassword_SwapAffirmPassword : TextBox
	{
		public const string TagID = "txt_Common_ChangePassword_SwapAffirmPassword";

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
		
		public Common_ChangePassword_SwapAffirmPassword():base()
		{
			base.ID = TagID;
		}
	}
}
