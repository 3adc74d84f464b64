/*
 * Image variant of the search button. It takes the same fixed ID as Private_Search_Button, skips
 * validation, and ignores any ID assigned later.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class Private_Search_ImageButton : HiImageButton
    {
        public Private_Search_ImageButton()
        {
            base.ID = Private_Search_Button.TagID;
            CausesValidation = false; //禁止客户端验证            
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                //not allow the id value Changed 
            }
        }
    }
}
