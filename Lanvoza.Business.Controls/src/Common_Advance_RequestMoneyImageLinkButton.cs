/*
 * An ImageLinkButton using the same ID string as the request-money Button and LinkButton. Its
 * caption comes from the MyBalanceDrawRequest resource IDS_Button_QueryBalanceDrawRequest_OK when
 * Text is empty.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Advance_RequestMoneyImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_Advance_RequestMoneyButton";

        public Common_Advance_RequestMoneyImageLinkButton()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            // Discards assigned IDs so the control keeps answering to TagID.
            set { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("MyBalanceDrawRequest", "IDS_Button_QueryBalanceDrawRequest_OK");
            }
            base.Render(writer);
        }
    }
}
