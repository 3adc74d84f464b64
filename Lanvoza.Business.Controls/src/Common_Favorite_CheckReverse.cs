/*
 * Renders only a bare anchor whose click calls the page script CheckReverse(). The label is a
 * Favorites resource string read at construction, and no ID or style attributes are written.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

namespace Lanvoza.Business.Controls
{
	public class Common_Favorite_CheckReverse : WebControl
	{
        string text = (string)HttpContext.GetGlobalResourceObject("Favorites", "IDS_Label_CheckReverse");   

		protected override void Render(HtmlTextWriter writer)
		{
			string elementScriptText = "<a href='#' onclick='CheckReverse()'>"+ text +"</a>";
			writer.Write(elementScriptText);

		}
    }
}
