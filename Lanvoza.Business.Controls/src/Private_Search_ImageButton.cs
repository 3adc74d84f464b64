/*
 * The image form of the search button. It takes the same fixed ID as Private_Search_Button,
 * ignores ID assignments and skips validation, so the keywords box's Button value matches it too.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_Search_ImageButton : HiImageButton
    {
        public Private_Search_ImageButton()
        {
            base.ID = Private_Search_Button.TagID;
            base.CausesValidation = false;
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
