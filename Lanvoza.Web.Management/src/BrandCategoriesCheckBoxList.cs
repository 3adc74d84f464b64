/*
 * Check box list of brands that DataBind fills from ProductCatalog.GetBrandCategories, using
 * BrandName as text and BrandId as value. Layout is kept in plain fields that default to
 * horizontal and seven columns.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using System.Globalization;
using Lanvoza.Commodities.Components;

namespace Lanvoza.Web.Management
{
	/// <summary>
	/// 品牌列表
	/// </summary>
	public class BrandCategoriesCheckBoxList : CheckBoxList
	{
		public override void DataBind()
		{
			// Items are replaced on every call, and the base DataBind is not invoked.
			this.Items.Clear();
			DataTable ps = ProductCatalog.GetBrandCategories(false, false);
			foreach (DataRow row in ps.Rows)
			{
				this.Items.Add(new ListItem((string)row["BrandName"], ((int)row["BrandId"]).ToString(CultureInfo.InvariantCulture)));
			}
		}

		/// <summary>
		/// Defaults to Horizontal, the enum's zero value.
		/// </summary>
		private RepeatDirection repeatDirection;
		/// <summary>
		/// 排列方向
		/// </summary>
		public override RepeatDirection RepeatDirection
		{
			get
			{
				return this.repeatDirection;
			}
			set
			{
				this.repeatDirection = value;
			}
		}

		private int repeatColumns = 7;
		/// <summary>
		/// 列数
		/// </summary>
		public override int RepeatColumns
		{
			get
			{
				return this.repeatColumns;
			}
			set
			{
				this.repeatColumns = value;
			}
		}
	}
}
