/*
 * Literal whose ID is set to TagID at construction; the empty ID setter ignores any other assigned
 * value.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// «∆∑Õº∆¨±Í«©¿‡º∞∆‰◊”¿‡
	/// </summary>
	public class Common_Brand_Name : Literal
	{
		public const string TagID = "lit_Common_Brand_Name";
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
		
		public Common_Brand_Name():base()
		{
			base.ID = TagID;
		}
	}
}
