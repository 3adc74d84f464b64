/*
 * A Literal whose ID cannot change from TagID, since the constructor sets base.ID and the
 * overridden ID setter drops other values.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_OrderManage_OrderInfo : Literal
    {
        public const string TagID = "lit_Common_OrderManage_OrderInfo";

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
        public Common_OrderManage_OrderInfo()
        {
            base.ID = TagID;
        }
    }
}
