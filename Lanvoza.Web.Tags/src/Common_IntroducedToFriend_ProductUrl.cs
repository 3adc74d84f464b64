/*
 * A Literal fixed to the ID in TagID: the constructor assigns it through base.ID, and the
 * overridden ID setter discards anything set afterwards, so page code can look it up by that
 * constant.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_IntroducedToFriend_ProductUrl : Literal
    {
        public const string TagID = "lit_Common_IntroducedToFriend_ProductUrl";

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
        /// 构造此标签
        /// </summary>
        public Common_IntroducedToFriend_ProductUrl()
        {
            base.ID = TagID;
        }
    }
}
