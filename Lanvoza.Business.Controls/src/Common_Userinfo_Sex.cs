/*
 * Gender radio list on the member profile; assignments to ID are dropped, so the control stays
 * reachable under TagID, whatever the markup declares.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 会员资料中的性别
    /// </summary>
    public class Common_Userinfo_Sex : GenderRadioButtonList
    {
        public const string TagID = "radio_Common_Userinfo_Sex";

        public Common_Userinfo_Sex()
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
