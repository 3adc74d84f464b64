/*
 * Plain Button whose ID is fixed to TagID; the constructor writes it through base.ID and the
 * overridden setter ignores any later assignment.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_OrderManage_QueryButton : Button
	{
		public Common_OrderManage_QueryButton()
		{
			base.ID=TagID;
		}
		public const string TagID = "btn_Common_OrderManage_QueryButton";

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

		/// <summary>
		/// Defers to Button rendering, so the caption is whatever Text holds.
		/// </summary>
		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			base.Render(writer);
		}

	} 
}
