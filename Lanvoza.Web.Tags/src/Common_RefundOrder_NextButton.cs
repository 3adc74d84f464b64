/*
 * Button whose ID stays TagID and whose empty caption is taken from the shared Resources file's
 * IDS_Button_Next entry when the control renders.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    public class Common_RefundOrder_NextButton : Button
    {
        public Common_RefundOrder_NextButton()
        {
            base.ID = TagID;
        }

        public const string TagID = "btn_Common_RefundOrder_NextButton";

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

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Render-time check, so a caption set in markup or code-behind is kept and only a null
            // or empty Text gets the resource value.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("Resources","IDS_Button_Next");
            }
            base.Render(writer);
        }
    }
}
