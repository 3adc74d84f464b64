/*
 * A Literal pinned to the ID in TagID: the constructor sets base.ID, and the overridden ID setter
 * ignores every later value.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_MyPoint_ValidPoint : Literal
    {
        public const string TagID = "lit_Common_MyPoint_ValidPoint";

        /// <summary>
        /// 构造此控件
        /// </summary>
        public Common_MyPoint_ValidPoint()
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
