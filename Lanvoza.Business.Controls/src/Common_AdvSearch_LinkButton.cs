/*
 * A LinkButton sharing the search button ID TagID, whose caption falls back at render time to the
 * ProductSearchs resource IDS_Button_Search.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_AdvSearch_LinkButton : LinkButton
    {
        public const string TagID = "btn_Common_AdvSearch_Button";
        public Common_AdvSearch_LinkButton()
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
            // Only an empty Text is replaced, so a caption given in markup or code is kept.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("ProductSearchs", "IDS_Button_Search");
            }
            base.Render(writer);
        }
    }
}
