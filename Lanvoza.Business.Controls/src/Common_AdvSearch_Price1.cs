/*
 * A TextBox fixed to the ID TagID; the empty ID setter stops markup or code from renaming it.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_AdvSearch_Price1 : TextBox
    {
        public const string TagID = "txt_Common_AdvSearch_Price1";
        public Common_AdvSearch_Price1()
        {
            base.ID = TagID;
        }
        public override string ID
        {
            get { return base.ID; }
            set { }
        }
    }
}
