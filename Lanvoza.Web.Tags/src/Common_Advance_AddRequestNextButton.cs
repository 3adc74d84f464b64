/*
 * Button with a fixed ID whose empty caption is filled, just before rendering, from the
 * IDS_Button_RequestNext entry of the RequestBalanceDraw global resources.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestNextButton : Button
    {
        public const string TagID = "btn_Common_Advance_AddRequestNextButton";

        public Common_Advance_AddRequestNextButton()
        {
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
            // Ignores all assigned values so the constructor's ID, equal to TagID, is kept.
            set
            {
            }
        }
    }
}
