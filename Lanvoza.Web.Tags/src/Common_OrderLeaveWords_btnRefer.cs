/*
 * A Button that keeps the ID in TagID, because the constructor writes base.ID and the overridden
 * ID setter discards any value assigned later.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_OrderLeaveWords_btnRefer : Button
    {
        public const string TagID = "btn_Common_OrderLeaveWords_btnRefer";

        /// <summary>
        /// 构造此控件
        /// </summary>
        public Common_OrderLeaveWords_btnRefer()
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
