/*
 * A Literal whose ID is pinned to TagID.
 */
using System.Web.UI.WebControls;
namespace Lanvoza.Business.Controls
{
    public class Common_OrderManage_OrderInfo : Literal
    {
        #region Vars
        public const string TagID = "lit_Common_OrderManage_OrderInfo";
        #endregion

        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so markup or code cannot change the ID.
            set
            {
            }
        }

        public Common_OrderManage_OrderInfo()
        {
            base.ID = TagID;
        }
    }
}
