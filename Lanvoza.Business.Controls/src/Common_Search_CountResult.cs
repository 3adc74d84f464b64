/*
 * Search-page literal whose ID is always TagID; its text is supplied by page code and rendered as
 * is.
 */
using System.Web.UI.WebControls;
namespace Lanvoza.Business.Controls
{
	/// <summary>
	/// 商品搜索页面的分页按钮汇总
	/// </summary>
	public class Common_Search_CountResult:Literal
	{
		public const string TagID = "lit_Common_Search_CountResult";

		public override string ID
		{
			get{return base.ID;}
			set{}
		}

        public Common_Search_CountResult()
		{
			base.ID = TagID;
		}
	}
}
