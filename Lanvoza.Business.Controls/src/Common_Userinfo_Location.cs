/*
 * Region selector built from drop-downs for a member's location; assignments to ID are dropped, so
 * the control is always found under TagID, whatever markup sets.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 会员资料中的所在地区
    /// </summary>
    public class Common_Userinfo_Location : RegionsSelectWithDropDownList
    {
        public const string TagID = "drop_Common_Userinfo_Location";

        public Common_Userinfo_Location()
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
