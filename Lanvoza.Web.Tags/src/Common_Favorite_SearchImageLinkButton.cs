/*
 * ImageLinkButton variant of the search button. It shares its TagID with the Button and LinkButton
 * versions, and when Text is empty at render time it reads its caption from the Favorites resource
 * IDS_Button_Search.
 */
using Lanvoza.Web.Controls;
using System.Web;

namespace Lanvoza.Web.Tags
{
    public class Common_Favorite_SearchImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_Favorite_SearchBotton";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_Favorite_SearchImageLinkButton()
        {
            base.ID = TagID;
        }
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = HttpContext.GetGlobalResourceObject("Favorites", "IDS_Button_Search") as string;
            }

            base.Render(writer);

        }
    }
}
