/*
 * Member avatar on the profile; its ID setter discards every value, so the control always keeps
 * TagID and FindControl lookups by that name match.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 会员资料中的头像
    /// </summary>
    public class Common_Userinfo_MyImage : UserAvatar
    {
        public const string TagID = "img_Common_Userinfo_MyImage";

        public Common_Userinfo_MyImage()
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
