/*
 * Hyperlink with a fixed ID that rewrites ImageUrl just before rendering. An app-relative "~" path
 * is resolved against the application, and any other non-empty path is placed under the current
 * skin path from Globals.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Common_Favourable_Link : HyperLink
    {
        public const string TagID = "hkl_Common_Favourable_Link";
       
        public Common_Favourable_Link()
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
            if (!String.IsNullOrEmpty(ImageUrl))
            {
                if (ImageUrl.StartsWith("~"))
                {
                    ImageUrl = ResolveUrl(ImageUrl);
                }
                else if (ImageUrl.StartsWith("/"))
                {
                    ImageUrl = Globals.GetSkinPath() + ImageUrl;
                }
                else
                {
                    // A bare relative name gets a separator, so "img/go.gif" becomes skin path +
                    // "/img/go.gif".
                    ImageUrl = Globals.GetSkinPath() + "/" + ImageUrl;
                }
            }
            base.Render(writer);
        }
    }
}
