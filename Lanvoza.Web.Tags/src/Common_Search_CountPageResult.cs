/*
 * A Literal whose ID is fixed to the TagID value by the constructor; the overriding ID setter
 * discards any assignment, so neither markup nor code can rename it.
 */
namespace Lanvoza.Web.Tags
{
    using System.Drawing.Imaging;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Search_CountPageResult : Literal
    {
        public const string TagID = "lit_Common_Search_CountPageResult";

        public Common_Search_CountPageResult()
        {
            base.ID = "lit_Common_Search_CountPageResult";
        }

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
    }
}
