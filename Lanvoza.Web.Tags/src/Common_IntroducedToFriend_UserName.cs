/*
 * A TextBox pinned to TagID: the constructor writes base.ID directly, and the overridden setter
 * ignores all other IDs, so lookups by the constant always find it.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_IntroducedToFriend_UserName : TextBox
    {
        public const string TagID = "txt_Common_IntroducedToFriend_UserName";

        /// <summary>
        /// 重写ID
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            { }
        }

        /// <summary>
        /// 构造此控件
        /// </summary>
        public Common_IntroducedToFriend_UserName()
        {
            base.ID = TagID;
        }
    }
}
