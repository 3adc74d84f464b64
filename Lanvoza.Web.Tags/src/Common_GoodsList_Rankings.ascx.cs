/*
 * Shows a top-sales ranking from Sales.GetSaleTopProductList in the skin's DataList, bound on the
 * first request only. As each item binds, DlstRankingsItemDataBound gives it a CSS class made of
 * Styles plus its 1-based position, and chooses whether it shows a picture or a name. The handler
 * is attached in AttachChildControls before BindData runs, which lets it see the items bound
 * there.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Common_GoodsList_Rankings : AscxTemplatedWebControl
	{
		private DataList dlstRankings;
		private string style = string.Empty;
		private string picShowNumb;
		private RankingsState rankingsState;
		private RepeatDirection repeatDirection = RepeatDirection.Vertical;
		private int repeatColumns = 1;
		/// <summary>
		/// At most ten ranked products unless MaxNum is set.
		/// </summary>
		private int maxNum = 10;

		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
			{
				SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_Rankings.ascx";
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			dlstRankings = (DataList)FindControl("dlstRankings");
			dlstRankings.RepeatColumns = RepeatColumns;
			dlstRankings.RepeatDirection = RepeatDirection;
			dlstRankings.ItemDataBound += DlstRankingsItemDataBound;
			if (!Page.IsPostBack) BindData();
		}

		/// <summary>
		/// Only data items are handled. Header, footer and separator items keep their skin
		/// settings.
		/// </summary>
		private void DlstRankingsItemDataBound(Object sender, DataListItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Positions are 1-based: with Styles "top", the third item gets the class "top3".
				string itemIndex = (e.Item.ItemIndex + 1).ToString(CultureInfo.InvariantCulture);
				e.Item.CssClass = Styles + itemIndex;
				var spShowImage = (HtmlControl)e.Item.FindControl("spPic");
				var spShowName = (HtmlControl)e.Item.FindControl("spName");
				// Both the spPic and spName placeholders must exist in the item template.
				// Otherwise visibility is left as the skin declares it.
				if (spShowImage != null && spShowName != null)
				{
					// PicShowNumb is searched as text for the position string. With "1,3", items 1
					// and 3 show the picture and the rest show the name. A null or empty value
					// shows names for every item.
					if (string.IsNullOrEmpty(picShowNumb) || picShowNumb.IndexOf(itemIndex) == -1)
					{
						spShowImage.Visible = false;
						spShowName.Visible = true;
					}
					else
					{
						spShowImage.Visible = true;
						spShowName.Visible = false;
					}
				}
			}
		}

		private void BindData()
		{
			// RankingsState is passed through unchanged, and MaxNum caps the number of products
			// returned.
			dlstRankings.DataSource = Sales.GetSaleTopProductList(RankingsState, MaxNum);
			dlstRankings.DataBind();
		}

		/// <summary>
		/// 显示图片的位置
		/// </summary>
		public string PicShowNumb
		{
			get { return picShowNumb; }
			set { picShowNumb = value; }
		}

		public RankingsState RankingsState
		{
			get { return rankingsState; }
			set { rankingsState = value; }
		}

		/// <summary>
		/// 排行样式
		/// </summary>
		public string Styles
		{
			get { return style; }
			set { style = value; }
		}

		public RepeatDirection RepeatDirection
		{
			get { return repeatDirection; }
			set { repeatDirection = value; }
		}

		public int RepeatColumns
		{
			get { return repeatColumns; }
			set { repeatColumns = value; }
		}

		/// <summary>
		/// 最大显示数
		/// </summary>
		public int MaxNum
		{
			get { return maxNum; }
			set { maxNum = value; }
		}
	}
}
