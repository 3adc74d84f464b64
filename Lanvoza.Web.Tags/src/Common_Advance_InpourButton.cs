/*
 * Button with a fixed ID whose caption, when empty, is taken from the IDS_Button_InpourRequest
 * entry of the RechargeRequest global resources just before rendering.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_InpourButton : Button
    {
        public const string TagID = "btn_Common_Advance_InpourButton";

        public Common_Advance_InpourButton()
        {
            base.ID = "btn_Common_Advance_InpourButton";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("RechargeRequest", "IDS_Button_InpourRequest");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Drops any assigned value so markup cannot move the button off TagID.
            set
            {
            }
        }
    }
}
