/*
 * Button with a fixed ID that, when no caption was given, takes its text from the IDS_Button_Draw
 * entry of the RequestBalanceDrawConfirm global resources just before rendering.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestDrawButton : Button
    {
        public const string TagID = "btn_Common_Advance_AddRequestDrawButton";

        public Common_Advance_AddRequestDrawButton()
        {
            base.ID = "btn_Common_Advance_AddRequestDrawButton";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Only an empty caption is replaced, so text from markup wins.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("RequestBalanceDrawConfirm", "IDS_Button_Draw");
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
