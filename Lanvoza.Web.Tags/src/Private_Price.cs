/*
 * Label that shows a member-rank price. Anonymous users and managers get the fixed
 * PriceTextNoLogin with the ClassNameNoLand class. Other signed-in users get the bound RankPrice,
 * formatted through Sales, with the ClaNameYetLand class.
 */
using System.Web.UI.WebControls;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 私有模板标签，用于ProductList模板，表示会员等级价格
	/// </summary>
	public class Private_Price : Label
	{
		private string priceTextNoLogin = string.Empty;
		private string classNameNoLand = string.Empty;
		private string classNameYetLand = string.Empty;


		public string PriceTextNoLogin
		{
			get { return priceTextNoLogin; }
			set { priceTextNoLogin = value; }
		}
		public string ClassNameNoLand
		{
			get { return classNameNoLand; }
			set { classNameNoLand = value; }
		}
		public string ClaNameYetLand
		{
			get { return classNameYetLand; }
			set { classNameYetLand = value; }
		}
		protected override void OnDataBinding(System.EventArgs e)
		{
			// Managers are grouped with anonymous visitors here, so they see PriceTextNoLogin
			// rather than a rank price.
			if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager)
			{
				this.Text = PriceTextNoLogin;
				this.CssClass = ClassNameNoLand;
			}
			else
			{
				object rankPrice = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), "RankPrice");
				// When RankPrice is null or DBNull, Text keeps its previous value, but the
				// signed-in CSS class is still applied.
				if (rankPrice != null && rankPrice != System.DBNull.Value)
				{
					this.Text = Sales.FormatMoney(Sales.ScaleMoney((decimal)rankPrice));
				}
				this.CssClass = ClaNameYetLand;
			}
			base.OnDataBinding(e);
		}
	}
}
