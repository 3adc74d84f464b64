/*
 * A text box pinned to the ID in TagID. The constructor sets it and the overridden setter drops
 * any other value, so the box keeps that ID wherever it is placed.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Voucher_Search : TextBox
    {
        public const string TagID = "txt_Common_Voucher_Search";
        /// <summary>
        /// 指定控件标识，禁止修改
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public Common_Voucher_Search()
        {
            base.ID = TagID;
        }
    }
}
