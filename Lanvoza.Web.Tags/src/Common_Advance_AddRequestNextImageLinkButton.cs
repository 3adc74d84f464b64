/*
 * ImageLinkButton form of AddRequestNextButton: it carries the same TagID as the Button and
 * LinkButton forms and takes an empty caption from the RequestBalanceDraw resources at render
 * time.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Web.Controls;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestNextImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_Advance_AddRequestNextButton";

        public Common_Advance_AddRequestNextImageLinkButton()
        {
            base.ID = "btn_Common_Advance_AddRequestNextButton";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Text given in markup or code is kept; only a null or empty caption is replaced.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_Button_RequestNext");
            }
            base.Render(writer);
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
