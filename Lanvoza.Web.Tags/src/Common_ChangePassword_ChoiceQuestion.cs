/*
 * Text box whose ID is always TagID: the constructor sets it and the ID setter discards any other
 * value.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_ChangePassword_ChoiceQuestion : TextBox
	{
		public const string TagID = "txt_Common_ChangePassword_ChoiceQuestion";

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

		public Common_ChangePassword_ChoiceQuestion()
			: base()
		{
			base.ID = TagID;
		}
	}
}
