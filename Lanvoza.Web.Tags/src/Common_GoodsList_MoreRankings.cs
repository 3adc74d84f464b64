/*
 * Shows a sales ranking list. OnInit picks a default skin. AttachChildControls finds the DataList
 * named dlstRankings, applies the layout and hooks the per-item handler. On the first request it
 * binds the top sellers from Sales.GetSaleTopMoreProductList. A categoryId in the query string is
 * used only when the CategoryId property was left unset. Each bound row gets a numbered CSS class
 * and shows either its picture or its name, as PicShowNumb decides.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Globalization;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Common_GoodsList_MoreRankings : AscxTemplatedWebControl
	{
		private DataList dlstRankings;
		
		private System.Nullable<int> categoryId = null;
		private string style = string.Empty;
		
		private RepeatDirection repeatDirection = RepeatDirection.Vertical;
		private int repeatColumns = 1;

		private int maxNum = 10;
		private string picShowNumb;//要显示图片
		private RankingsState rankingsState;

		#region OnInit

		protected override void OnInit(EventArgs e)
		{
			/// Control被创建时加载的模板,其必须继承自TemplatedWebControl
			if (this.SkinName == null)
			{
				this.SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_Rankings.ascx";
			}

			base.OnInit(e);
		}
		#endregion

		#region CreateChildControls
		protected override void AttachChildControls()
		{
			dlstRankings = (DataList)FindControl("dlstRankings");

			dlstRankings.RepeatColumns = RepeatColumns;
			dlstRankings.RepeatDirection = RepeatDirection;

			dlstRankings.ItemDataBound += new DataListItemEventHandler(dlstRankings_ItemDataBound);

			// 第一次请求时绑定数据
			if (!Page.IsPostBack)
			{
				//从地址传值的参数获取
				if ((!String.IsNullOrEmpty(HttpContext.Current.Request.QueryString["categoryId"])) && !categoryId.HasValue)
				{
					categoryId = Lanvoza.SystemServices.Globals.SafeInt(HttpContext.Current.Request.QueryString["categoryId"], 0);
				}

				BindData();
			}
		}

		#endregion

		#region ItemDataBound
		private void dlstRankings_ItemDataBound(object sender, DataListItemEventArgs e)
		{
			if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				// Ranks are 1-based: the first row has index 0 and becomes "1", so with Styles set
				// to "top" it gets the CssClass "top1".
				string curItemIndex = (e.Item.ItemIndex + 1).ToString(CultureInfo.InvariantCulture);
				e.Item.CssClass = this.Styles + curItemIndex;

				HtmlControl spPic = (HtmlControl)e.Item.FindControl("spPic");
				HtmlControl spName = (HtmlControl)e.Item.FindControl("spName");

				// Both placeholders must exist in the item template; otherwise visibility stays as
				// the skin set it.
				if (spPic != null && spName != null)
				{
					// The rank is matched as a substring of PicShowNumb, so "13" shows pictures
					// for ranks 1, 3 and 13. An empty value shows names only.
					if (string.IsNullOrEmpty(this.picShowNumb) || this.picShowNumb.IndexOf(curItemIndex) == -1)
					{
						spPic.Visible = false;
						spName.Visible = true;
					}
					else
					{
						spPic.Visible = true;
						spName.Visible = false;
					}
				}
			}
		}
		#endregion

		#region BindData
		private void BindData()
		{
			// categoryId may be null here when neither the property nor the query string supplied
			// one; MaxNum defaults to 10.
			this.dlstRankings.DataSource = Sales.GetSaleTopMoreProductList(this.RankingsState, MaxNum, this.categoryId);
			this.dlstRankings.DataBind();
		}
		#endregion

		#region Properties

		public System.Nullable<int> CategoryId
		{
			get { return this.categoryId; }
			set { this.categoryId = value; }
		}

		public string PicShowNumb
		{
			get { return this.picShowNumb; }
			set { this.picShowNumb = value; }
		}

		public RankingsState RankingsState
		{
			get { return this.rankingsState; }
			set { this.rankingsState = value; }
		}

		public string Styles
		{
			get { return this.style; }
			set { this.style = value; }
		}

		public RepeatDirection RepeatDirection
		{
			get { return this.repeatDirection; }
			set { this.repeatDirection = value; }
		}

		public int RepeatColumns
		{
			get { return this.repeatColumns; }
			set { this.repeatColumns = value; }
		}

		public int MaxNum
		{
			get { return this.maxNum; }
			set { this.maxNum = value; }
		}

		#endregion
	}
}
