/*
 * LinkButton variant of the search button, with the same TagID as the other search buttons. Render
 * supplies the Favorites resource IDS_Button_Search as the caption only when Text is still empty.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Favorite_SearchLinkButton : LinkButton
    {
        public const string TagID = "btn_Common_Favorite_SearchBotton";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_Favorite_SearchLinkButton()
        {
            base.ID = TagID;
        }
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                Text = HttpContext.GetGlobalResourceObject("Favorites", "IDS_Button_Search") as string;
            }

            base.Render(writer);

        }
    }
}
