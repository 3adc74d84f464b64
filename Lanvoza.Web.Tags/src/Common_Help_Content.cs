/*
 * A Literal whose ID is pinned to TagID: the constructor writes base.ID directly, and the
 * overridden ID setter throws away any value assigned later.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Help_Content : Literal
    {
        public const string TagID = "lit_Common_Help_Content";

        public Common_Help_Content()
        {
            base.ID = Common_Help_Content.TagID;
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
