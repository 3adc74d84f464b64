/*
 * HiImageButton subclass with its ID pinned to the same TagID string as Common_QueryOrder_Button,
 * showing the OrderStatusDetails IDS_Label_Refer text when its own Text is empty.
 */
using System.Web;
using System.Web.UI;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class Common_QueryOrder_ImageButton : HiImageButton
    {
        public Common_QueryOrder_ImageButton()
        {
            base.ID = TagID;
        }

        public const string TagID = "btn_Common_QueryOrder_Button";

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

        protected override void Render(HtmlTextWriter writer)
        {
            // The resource lookup only runs when Text is null or empty at render time, so an
            // explicit caption is kept.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("OrderStatusDetails","IDS_Label_Refer");
            }
            base.Render(writer);
        }


    }
}
