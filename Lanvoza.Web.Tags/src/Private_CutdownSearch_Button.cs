/*
 * ClientButton with the fixed ID btn_Private_CutdownSearch_Button, which Common_CutdownSearch
 * looks up as its search button. Its caption, when empty, comes from the SubCategory resource
 * IDS_Button_Search.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Private_CutdownSearch_Button : ClientButton
	{
		public Private_CutdownSearch_Button()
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
			// Only empty Text is replaced, right before the base control renders.
			if (string.IsNullOrEmpty(base.Text))
			{
				base.Text = (string)HttpContext.GetGlobalResourceObject("SubCategory", "IDS_Button_Search");
			}
			base.Render(writer);
		}
	}
}
