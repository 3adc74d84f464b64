/*
 * Renders only a bare anchor whose click calls the page script CheckClickAll(). The label is a
 * Favorites resource string read when the control is constructed.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

namespace Lanvoza.Business.Controls
{
	public class Common_Favorite_CheckAll : WebControl
	{
        string text = (string)HttpContext.GetGlobalResourceObject("Favorites", "IDS_Button_CheckAll");  

		protected override void Render(HtmlTextWriter writer)
		{
			string elementScriptText = "<a href='#' onclick='CheckClickAll()'>"+ text +"</a>";
			writer.Write(elementScriptText);

		}
	}
}
