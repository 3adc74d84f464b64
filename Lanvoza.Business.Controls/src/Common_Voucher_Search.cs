/*
 * A TextBox whose ID is fixed to TagID by the constructor. The ID setter discards any assigned
 * value, so its server ID stays that one value.
 */
using System.Web.UI;
using System.Web.UI.WebControls;



namespace Lanvoza.Business.Controls
{
    public class Common_Voucher_Search: TextBox
    {
        public const string TagID = "txt_Common_Voucher_Search";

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
