/*
 * Derives from YesNoRadioButtonList and pins its ID to TagID; the ID setter drops any later value,
 * including one from markup.
 */
using ASPNET.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class Common_ChangePassword_IsOpenSwap : YesNoRadioButtonList
	{
		public const string TagID = "radio_Common_ChangePassword_IsOpenSwap";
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
		public Common_ChangePassword_IsOpenSwap() :base()
		{
			base.ID = TagID;
		}
	}
}
