/*
 * Literal pinned to TagID; the ID setter is empty, so page code can always locate it by that
 * constant.
 */
using System.Web.UI.WebControls;


namespace Lanvoza.Business.Controls
{
	/// <summary>
	/// 商品搜索页面的当前页数及总页数
	/// </summary>
	public class Common_Search_CountPageResult:Literal
	{
		public const string TagID = "lit_Common_Search_CountPageResult";

		public override string ID
		{
			get{return base.ID;}
			set{}
		}

        public Common_Search_CountPageResult()
		{
			base.ID = TagID;
		}
	}
}
