/*
 * HiImageButton that carries the same fixed ID btn_Private_CutdownSearch_Button as the search
 * Button and LinkButton; its ID setter ignores assignments.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Private_CutdownSearch_ImageButton : Lanvoza.Web.Controls.HiImageButton
	{
		public Private_CutdownSearch_ImageButton()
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
	}
}
