/*
 * A Literal whose ID is set to TagID each time it renders, replacing any ID given earlier, before
 * the base Literal output is written.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Private_ViewProduct_ReviewTitle : Literal
    {
        public const string TagID = "Private_ViewProduct_ReviewTitle";

        protected override void Render(HtmlTextWriter writer)
        {
            ID = TagID;
            base.Render(writer);
        }
    }
}
