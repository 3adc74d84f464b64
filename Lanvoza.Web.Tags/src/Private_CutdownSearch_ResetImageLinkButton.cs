/*
 * Renders a ClientButton whose ID stays fixed at TagID and whose caption falls back to the
 * SubCategory resource IDS_Button_Reset when no Text was given.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// Shares the reset TagID; the parent casts that ID to ClientButton.
	/// </summary>
	public class Private_CutdownSearch_ResetImageLinkButton : ClientButton
	{
		public Private_CutdownSearch_ResetImageLinkButton()
		{
			base.ID = TagID;
		}
		public const string TagID = "btn_Private_CutdownSearch_ResetButton";


		/// <summary>
		/// The setter discards assignments, so markup or code cannot move the ID away from TagID.
		/// </summary>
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
			if (string.IsNullOrEmpty(base.Text))
			{
				base.Text = (string)HttpContext.GetGlobalResourceObject("SubCategory", "IDS_Button_Reset");
			}
			base.Render(writer);
		}
	}
}
