/*
 * A TextBox with the fixed ID TagID whose input is limited to 100 characters through MaxLength.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_AdvSearch_Keywords : TextBox
    {
        public const string TagID = "txt_Common_AdvSearch_Keywords";
		public Common_AdvSearch_Keywords()
		{
			base.ID = TagID;
			base.MaxLength = 100;
		}
        public override string ID
        {
            get { return base.ID; }
            // The empty setter keeps TagID.
            set { }
        }
    }
}
