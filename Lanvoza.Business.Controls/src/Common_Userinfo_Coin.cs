/*
 * Currency drop-down on the member profile; its ID setter ignores assignments, so the control
 * keeps TagID for any page or skin that looks it up.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 会员资料中的币种
    /// </summary>
    public class Common_Userinfo_Coin : SupportedCurrencyDropDownList
    {
        public const string TagID = "drop_Common_Userinfo_Coin";

        public Common_Userinfo_Coin()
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
