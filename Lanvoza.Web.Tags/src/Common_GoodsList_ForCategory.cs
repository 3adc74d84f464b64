/*
 * Renders a product list in a templated DataList. OnInit falls back to a default skin.
 * AttachChildControls looks up the list named rptListItems and copies the layout settings onto it.
 * On the first request only, it takes categoryId from the query string, and then BindList fetches
 * and binds the data. BindList turns the control's properties into a SubjectListQuery for
 * ProductCatalog.GetSubjectList. Properties therefore have to be set before AttachChildControls
 * runs, since they are read there and in BindList.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.Web.Controls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
	[ParseChildren(true)]
	public class Common_GoodsList_ForCategory : AscxTemplatedWebControl
	{
		private System.Nullable<int> startNum;
		private System.Nullable<int> endNum;
		private RepeatDirection repeatDirection;
		private int repeatRows = 3;
		private string orderBy = "DisplaySequence";
		private int desc;
		private int type;
		private System.Nullable<int> productListId ;
		private int maxNum;
		private System.Nullable<int> categoryId;
		private DataList rptListItems;

		public System.Nullable<int> StartNum
		{
			get { return startNum; }
			set { startNum = value; }
		}

		public System.Nullable<int> EndNum
		{
			get { return endNum; }
			set { endNum = value; }
		}

		public RepeatDirection RepeatDirection
		{
			get { return repeatDirection; }
			set { repeatDirection = value; }
		}

		/// <summary>
		/// Backed by the repeatRows field, which defaults to 3.
		/// </summary>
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

		/// <summary>
		/// 0, the default, sorts descending; any other value sorts ascending.
		/// </summary>
		public int Desc
		{
			get { return desc; }
			set { desc = value; }
		}
		public int Type
		{
			get { return type; }
			set { type = value; }
		}

		public System.Nullable<int> ListId
		{
			get
			{
				return productListId;
			}
			set
			{
				productListId = value; 
			}
		}

		public int MaxNum
		{
			get
			{
				return maxNum; 
			}
			set
			{
				maxNum = value; 
			}
		}

		#region OnInit

		protected override void OnInit(EventArgs e)
		{
			/// Control被创建时加载的模板,其必须继承自TemplatedWebControl
			if (this.SkinName == null)
			{
				this.SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_Default.ascx";
			}


			base.OnInit(e);
		}
		#endregion

		#region CreateChildControls
		protected override void AttachChildControls()
		{
			rptListItems = (DataList)FindControl("rptListItems");
			rptListItems.RepeatDirection = RepeatDirection;
			rptListItems.RepeatColumns = RepeatColumns;
			if (!Page.IsPostBack)
			{
				//从地址传值的参数获取
				if (!String.IsNullOrEmpty(HttpContext.Current.Request.QueryString["categoryId"]))
				{
					categoryId = Lanvoza.SystemServices.Globals.SafeInt(HttpContext.Current.Request.QueryString["categoryId"], 0);
				}

				BindList();
			}
		}

		private void BindList()
		{
			// With type 0 and no ListId, a category Id of 0 ends binding without touching the
			// list. A null categoryId does not equal 0, so a request with no categoryId in the
			// query string still binds.
			if (type == 0)// 不是热销商品,也不是促销商品
			{
				// 而又没有指定列表Id
				if (!ListId.HasValue)
				{
					// 若类别Id为0
					if (categoryId == 0)
					{
						return;// 就结束绑定数据
					}
				}
			}

			SubjectListQuery query = new SubjectListQuery();
			query.ListId = ListId;
			query.MaxNum = MaxNum;
			query.StartNumb = StartNum;
			query.EndNumb = EndNum;
			
			query.ProductState = (ProductState)type;

			// ClassId is set only when a category was given, and it is written with the invariant
			// culture so the digits do not depend on the server locale.
			if (categoryId != null)
			{
				query.ClassId = categoryId.Value.ToString(CultureInfo.InvariantCulture);
			}

			query.SortBy = OrderBy;
			if (Desc == 0)
			{
				query.SortOrder = "Desc";
			}
			else
			{
				query.SortOrder = "Asc";
			}
			
			rptListItems.DataSource = ProductCatalog.GetSubjectList(query);
			rptListItems.DataBind();
		}
		#endregion
	}
}
