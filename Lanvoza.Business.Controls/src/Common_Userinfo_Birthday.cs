/*
 * Calendar for a member's birthday whose ID setter discards every value, so the control always
 * keeps TagID and FindControl lookups by that name match.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 会员资料中的生日
    /// </summary>
    public class Common_Userinfo_Birthday : WebCalendar
    {
        public const string TagID = "calendar_Common_Userinfo_Birthday";

        public Common_Userinfo_Birthday()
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
