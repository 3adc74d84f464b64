using System.Web.UI.WebControls;


namespace Lanvoza.Business.Controls
{
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using Lanvoza.Common;
    using Lanvoza.SystemServices;

	public class Common_ShoppingCart_ProductNum : Literal {      

		public const string TagID = "lit_Common_ShoppingCart_ProductNum";

		/// <summary>
		/// The empty setter discards any assigned ID, so the constructor's TagID value stays in
		/// place.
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

		public Common_ShoppingCart_ProductNum() {
			base.ID = TagID;
		}      
    }
}
