/*
 * Date-format drop-down on the member profile; assignments to ID are dropped, so the control is
 * always found under TagID, whatever markup sets.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 会员资料中的日期格式
    /// </summary>
    public class Common_Userinfo_DateTime : DateFormatDropDownList
    {
        public const string TagID = "drop_Common_Userinfo_DateTime";

        public Common_Userinfo_DateTime()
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
