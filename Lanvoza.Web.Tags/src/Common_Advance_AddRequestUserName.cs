/*
 * Literal whose ID stays at TagID: the constructor sets base.ID directly because the overridden ID
 * setter drops any value a page or markup assigns.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestUserName : Literal
    {
        public const string TagID = "lit_Common_Advance_AddRequestUserName";

        public Common_Advance_AddRequestUserName()
        {
            base.ID = "lit_Common_Advance_AddRequestUserName";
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
