/*
 * LinkButton form of AddRequestNextButton, sharing its fixed ID and falling back to the
 * IDS_Button_RequestNext resource text when no caption was set.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestNextLinkButton : LinkButton
    {
        public const string TagID = "btn_Common_Advance_AddRequestNextButton";

        public Common_Advance_AddRequestNextLinkButton()
        {
            // Set on base because the overridden setter below discards values, which is what keeps
            // this ID fixed.
            base.ID = "btn_Common_Advance_AddRequestNextButton";
        }

        protected override void Render(HtmlTextWriter writer)
        {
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
