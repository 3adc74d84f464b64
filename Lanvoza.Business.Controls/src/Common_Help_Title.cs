/*
 * A Literal whose ID is always TagID, because the ID setter discards assignments, so its fixed
 * name can be used to find it.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Help_Title : Literal
    {
        public const string TagID = "lit_Common_Help_Title";

        public Common_Help_Title()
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
