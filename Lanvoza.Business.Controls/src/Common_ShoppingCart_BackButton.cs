/*
 * Button fixed to the TagID name, whose ID setter ignores assignments. When no Text is set, it
 * takes its caption from the SubmitOrder global resources at render time.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_BackButton : Button
    {
        public const string TagID = "btn_Common_ShoppingCart_BackButton";
        public Common_ShoppingCart_BackButton()
        {
            base.ID = TagID;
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

        protected override void Render(HtmlTextWriter writer)
        {
            // Checked only during Render, so any Text set in markup or code before rendering wins
            // over the resource caption.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("SubmitOrder", "IDS_Button_ProButton");
            }
            base.Render(writer);
        }
    }

}
