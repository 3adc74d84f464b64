/*
 * A Literal that keeps the ID in TagID for its whole life, because the constructor sets base.ID
 * and the overridden ID setter ignores every later assignment.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Help_Description : Literal
    {
        public const string TagID = "lit_Common_Help_Description";

        public Common_Help_Description()
        {
            base.ID = Common_Help_Description.TagID;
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
