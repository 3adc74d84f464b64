/*
 * Lists products within a price range, optionally limited to one category, in a DataList from the
 * default goods-list skin. AttachChildControls copies layout onto the DataList and, on the first
 * request, calls BindList. BindList turns the public properties into a SubjectListQuery and binds
 * ProductCatalog.GetPriceList's result directly, not its Data.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	[ParseChildren(true)]
	public class Common_GoodsList_Price : AscxTemplatedWebControl
	{
		private int repeatRows = 3;
		private int desc;
		private RepeatDirection repeatDirection;
		private string orderBy = "DisplaySequence";

		/// <summary>
		/// Defaults to 0 here, unlike the 15 of the count-down and group-buy lists. The value is
		/// passed to the query unchanged.
		/// </summary>
		private int maxNum;
		private int categoryId;
		private decimal minPrice;
		private decimal maxPrice;

		private DataList rptListItems;


		public RepeatDirection RepeatDirection
		{
			get { return repeatDirection; }
			set { repeatDirection = value; }
		}

		public int RepeatColumns
		{
			get { return repeatRows; }
			set { repeatRows = value; }
		}

		public string OrderBy
		{
			get { return orderBy; }
			set { orderBy = value; }
		}

		public int Desc
		{
			get { return desc; }
			set { desc = value; }
		}

		public int MaxNum
		{
			get { return maxNum; }
			set { maxNum = value; }
		}
		public int CategoryId
		{
			get { return categoryId; }
			set { categoryId = value; }
		}
		public decimal MinPrice
		{
			get { return minPrice; }
			set { minPrice = value; }
		}
		public decimal MaxPrice
		{
			get { return maxPrice; }
			set { maxPrice = value; }
		}


		protected override void OnInit(System.EventArgs e)
		{
			if (SkinName == null)
			{
				// Shares the default goods-list skin, which must contain a DataList named
				// rptListItems.
				SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_Default.ascx";
			}
			base.OnInit(e);
		}


		protected override void AttachChildControls()
		{
			rptListItems = (DataList)FindControl("rptListItems");
			rptListItems.RepeatDirection = RepeatDirection;
			rptListItems.RepeatColumns = RepeatColumns;


			if (!Page.IsPostBack)
				BindList();
		}


		private void BindList()
		{
			var query = new SubjectListQuery();
			query.MaxNum = MaxNum;
			// The category filter is set only for positive ids. With 0, the default, ClassId stays
			// unset.
			if (CategoryId > 0)
			{
				query.ClassId = CategoryId.ToString();
			}
			query.SortBy = OrderBy;

			// Both bounds are always passed, so a tag that sets only MaxPrice still sends MinPrice
			// 0.
			query.MinPrice = MinPrice;
			query.MaxPrice = MaxPrice;

			// 0 sorts descending and any other value ascending.
			if (Desc == 0)
			{
				query.SortOrder = "Desc";
			}
			else
			{
				query.SortOrder = "Asc";
			}

			rptListItems.DataSource = ProductCatalog.GetPriceList(query);
			rptListItems.DataBind();
		}
	}
}
