/*
 * Renders count-down products from ProductCatalog in a DataList supplied by the skin. OnInit sets
 * a default skin path when none is given. AttachChildControls then finds the DataList and copies
 * the layout properties onto it. On the first request only, BindList builds a SubjectListQuery
 * from MaxNum, OrderBy and Desc, and binds the result's Data.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	[ParseChildren(true)]
	public class Common_GoodsList_DefaultCountDown : AscxTemplatedWebControl
	{
		/// <summary>
		/// Backs RepeatColumns, so by default the list has three columns.
		/// </summary>
		private int repeatRows = 3;
		private int desc;
		private RepeatDirection repeatDirection;
		private string orderBy = "DisplaySequence";
		private int maxNum = 15;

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

		protected override void OnInit(System.EventArgs e)
		{
			if (SkinName == null)
			{
				SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_DefaultCountDown.ascx";
			}
			base.OnInit(e);
		}


		protected override void AttachChildControls()
		{
			rptListItems = (DataList)FindControl("rptDefaultCountDownsProducts");
			rptListItems.RepeatDirection = RepeatDirection;
			rptListItems.RepeatColumns = RepeatColumns;
			// Binding runs only on the first request. On postback the DataList rebuilds its items
			// from view state without querying again.
			if (!Page.IsPostBack)
				BindList();
		}

		private void BindList()
		{
			var query = new SubjectListQuery();
			query.MaxNum = MaxNum;
			query.SortBy = OrderBy;
			// Desc is a flag: 0, the default, sorts descending, and any other value sorts
			// ascending.
			if (Desc == 0)
			{
				query.SortOrder = "Desc";
			}
			else
			{
				query.SortOrder = "Asc";
			}
			rptListItems.DataSource = ProductCatalog.GetDefaultCountDownProductList(query).Data;
			rptListItems.DataBind();
		}
	}
}
