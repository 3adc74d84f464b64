/*
 * A Literal whose ID is fixed to its TagID. Because the ID setter is empty, any ID assigned in
 * markup or code is ignored.
 */
namespace Lanvoza.Business.Controls
{
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestRemarkShow : Literal
    {
        public const string TagID = "lit_Common_Advance_AddRequestRemarkShow";

        public Common_Advance_AddRequestRemarkShow()
        {
            base.ID = "lit_Common_Advance_AddRequestRemarkShow";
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
