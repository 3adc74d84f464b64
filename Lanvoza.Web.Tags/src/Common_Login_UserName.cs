/*
 * A TextBox whose ID is pinned to TagID: the constructor writes base.ID, and the overridden ID
 * setter drops any value assigned later.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Login_UserName : TextBox
    {
        public const string TagID = "txt_Common_Login_UserName";

        public Common_Login_UserName()
        {
            base.ID = Common_Login_UserName.TagID;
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
