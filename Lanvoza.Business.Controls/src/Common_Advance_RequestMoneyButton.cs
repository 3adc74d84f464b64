/*
 * A Button with the fixed ID TagID that, when rendered without Text, takes its caption from the
 * MyBalanceDrawRequest resource IDS_Button_QueryBalanceDrawRequest_OK.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Advance_RequestMoneyButton : Button
    {
        public const string TagID = "btn_Common_Advance_RequestMoneyButton";

        public Common_Advance_RequestMoneyButton()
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
            // Applied during Render, so the resource is looked up on each render where Text is
            // still empty.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("MyBalanceDrawRequest", "IDS_Button_QueryBalanceDrawRequest_OK");
            }
            base.Render(writer);
        }
    }
}
