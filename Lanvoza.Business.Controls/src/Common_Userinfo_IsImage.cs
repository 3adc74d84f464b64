/*
 * Yes/no radio list for the profile's avatar choice; the ID setter ignores assignments, so the
 * control stays reachable under TagID for any FindControl call.
 */
using ASPNET.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 会员资料中是否启用头像
    /// </summary>
    public class Common_Userinfo_IsImage : YesNoRadioButtonList
    {
        public const string TagID = "radio_Common_Userinfo_IsImage";

        public Common_Userinfo_IsImage()
        {
            base.ID = TagID;
        }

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
