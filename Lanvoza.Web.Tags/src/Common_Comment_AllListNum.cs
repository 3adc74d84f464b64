/*
 * Literal whose ID is always TagID: the constructor sets it and the ID setter discards any other
 * value.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// …Ë÷√¡È—‘¿‡º∞∆‰◊”Ó
	/// </summary>
	public class Common_Comment_AllListNum : Literal
	{
		public const string TagID = "lit_Common_Comment_AllListNum";
		
		public Common_Comment_AllListNum():base()
		{
			base.ID = TagID;
		}
		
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
