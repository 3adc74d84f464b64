/*
 * Hyperlink with a fixed ID equal to its TagID constant; the constructor sets it and the
 * overriding ID setter ignores assignments.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_More : HyperLink
    {
        public Common_ViewProduct_More()
        {
            base.ID = "hlink_Common_ViewProduct_More";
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

        public const string TagID = "hlink_Common_ViewProduct_More";
    }
}
