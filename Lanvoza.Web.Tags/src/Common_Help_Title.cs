/*
 * A Literal with no behaviour beyond a fixed ID: the constructor assigns TagID through base.ID,
 * and the overridden ID setter discards any other value.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Help_Title : Literal
    {
        public const string TagID = "lit_Common_Help_Title";

        public Common_Help_Title()
        {
            base.ID = Common_Help_Title.TagID;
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
