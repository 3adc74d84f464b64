/*
 * Time-zone drop-down on the member profile; its ID setter discards every value, so the control
 * always keeps TagID and FindControl lookups by that name match.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 会员资料中的时区
    /// </summary>
    public class Common_Userinfo_TimeZone : TimezoneDropDownList
    {
        public const string TagID = "drop_Common_Userinfo_TimeZone";

        public Common_Userinfo_TimeZone()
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
