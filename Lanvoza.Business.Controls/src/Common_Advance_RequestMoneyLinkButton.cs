/*
 * A LinkButton fixed to the ID TagID whose caption, if empty at render time, is filled from the
 * MyBalanceDrawRequest resource IDS_Button_QueryBalanceDrawRequest_OK.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Advance_RequestMoneyLinkButton : LinkButton
    {
        public const string TagID = "btn_Common_Advance_RequestMoneyButton";

        public Common_Advance_RequestMoneyLinkButton()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // A Text set by markup or code before rendering takes precedence over the resource.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("MyBalanceDrawRequest", "IDS_Button_QueryBalanceDrawRequest_OK");
            }
            base.Render(writer);
        }
    }
}
