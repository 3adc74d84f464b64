/*
 * Writes a bare anchor with a fixed name and href "#", whose text is the product-categories
 * resource string, instead of the markup WebControl would render.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
	public class Common_Link_AllClass : System.Web.UI.WebControls.WebControl
	{
		public const string TagID = "link_Common_Link_AllClass";

		public Common_Link_AllClass()
			: base()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get
			{
				return base.ID;
			}

			// Assignments are discarded, so the ID stays the TagID set in the constructor even
			// when markup supplies another.
			set
			{

			}
		}
		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<a name=\"two-tabs|he|all-categories\" href=\"#\">"); //产品分类
			writer.Write((string)HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_ProductCategories"));
			writer.Write("</a>");
		}
	}
}
