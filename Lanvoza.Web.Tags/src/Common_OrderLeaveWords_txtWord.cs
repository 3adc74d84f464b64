/*
 * A TextBox fixed to TagID: its constructor assigns the ID through base.ID, and the overridden
 * setter ignores all later IDs.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_OrderLeaveWords_txtWord : TextBox
    {
        public const string TagID = "txt_Common_OrderLeaveWords_txtWord";

        /// <summary>
        /// 构造此控件
        /// </summary>
        public Common_OrderLeaveWords_txtWord()
        {
            base.ID = TagID;
        }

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
    }
}
