/*
 * ClientButton sharing the ID btn_Private_CutdownSearch_Button with the search Button. Its
 * caption, when empty at render time, comes from the SubCategory resource IDS_Button_Search.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Private_CutdownSearch_LinkButton : ClientButton
	{
		public Private_CutdownSearch_LinkButton()
		{
			base.ID = TagID;
		}
		public const string TagID = "btn_Private_CutdownSearch_Button";

		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// An explicit Text is kept; the resource lookup runs only while Text is empty.
			if (string.IsNullOrEmpty(base.Text))
			{
				base.Text = (string)HttpContext.GetGlobalResourceObject("SubCategory", "IDS_Button_Search");
			}
			base.Render(writer);
		}
	}
}
