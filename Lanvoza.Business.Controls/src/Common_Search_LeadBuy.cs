/*
 * Search-result literal kept at the constant ID TagID, since the overridden setter discards
 * assigned IDs.
 */
using System.Web.UI.WebControls;


namespace Lanvoza.Business.Controls
{
	/// <summary>
	/// 商品搜索结果的导购即时显示
	/// </summary>
	public class Common_Search_LeadBuy:Literal
	{
		public const string TagID = "lit_Common_Search_LeadBuy";
		public override string ID
		{
			get{return base.ID;}
			set{}
		}
        public Common_Search_LeadBuy()
		{
			base.ID = TagID;
		}
	}
}
