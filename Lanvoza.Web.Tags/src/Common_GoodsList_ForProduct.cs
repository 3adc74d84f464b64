/*
 * Shows a list of products in a templated DataList, drawn from the catalog by a query built from
 * the control's properties. OnInit picks a default skin, and AttachChildControls then finds the
 * DataList in that skin and sets its layout. On a first request it reads a productId from the
 * query string and looks that product up, to narrow the list to its category or, when IsShowBrand
 * is set, to its brand. BindList then fills a SubjectListQuery from the properties and these
 * derived ids and binds the result.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using Lanvoza.Commodities.Components;
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	[ParseChildren(true)]
	public class Common_GoodsList_ForProduct : AscxTemplatedWebControl
	{
		#region 属性
		private System.Nullable<int> startNum;
		private System.Nullable<int> endNum;
		private RepeatDirection repeatDirection;
		/// <summary>
		/// Backs the RepeatColumns property, so the list lays out three columns unless the page
		/// sets another value.
		/// </summary>
		private int repeatRows = 3;
		private string orderBy = "DisplaySequence";
		private int desc;
		private int type;
		private System.Nullable<int> productListId ;
		private int maxNum;
		private System.Nullable<int> categoryId;
		private System.Nullable<int> brandId;
		private System.Nullable<int> productId;
		private DataList rptListItems;

		// 属性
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

		private bool isShowbrand;
		/// <summary>
		/// 是否显示品牌
		/// </summary>
		public bool IsShowBrand
		{
			get
			{
				return isShowbrand;
			}
			set
			{
				isShowbrand = value;
			}
		}
		#endregion

		protected override void OnInit(EventArgs e)
		{
			/// Control被创建时加载的模板,其必须继承自TemplatedWebControl
			if (this.SkinName == null)
			{
				// This is set before base.OnInit runs, so the base class loads this skin whenever
				// the page gave none.
				this.SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_Default.ascx";
			}

			base.OnInit(e);
		}

		#region CreateChildControls
		protected override void AttachChildControls()
		{
			// The skin must hold a DataList with the ID rptListItems; otherwise the cast yields
			// null and the next line throws.
			rptListItems = (DataList)FindControl("rptListItems");
			rptListItems.RepeatDirection = RepeatDirection;
			rptListItems.RepeatColumns = RepeatColumns;

			// Lookup and binding happen only on the first request, not on postbacks.
			if (!Page.IsPostBack)
			{
				//从地址传值的参数获取
				if (!String.IsNullOrEmpty(HttpContext.Current.Request.QueryString["productId"]))
				{

					// A productId that does not parse becomes 0 and is still passed to the catalog
					// lookup.
					productId = Lanvoza.SystemServices.Globals.SafeInt(HttpContext.Current.Request.QueryString["productId"], 0);
					//获取当前商品详细
					ProductBrowseInfo browseDetails = ProductCatalog.GetProductBrowseDetails(productId.Value);
					// If no product is found, neither categoryId nor brandId is set, and the list
					// is bound without them.
					if (browseDetails != null)
					{
						ProductInfo product = browseDetails.Product;

						//显示本商品所属类别商品
						if (!isShowbrand)//显示类别商品
						{
							categoryId = product.CategoryId;
						}
						else//显示品牌商品
						{
							brandId = product.BrandId;
						}
					}
					
				}

				BindList();
			}
		}

		private void BindList()
		{
			// This early exit tests only for a categoryId equal to 0. When categoryId is null, as
			// with no productId in the query string or with IsShowBrand set, the comparison is
			// false and binding goes ahead.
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
			// Type is cast straight to the ProductState enum, so the two must keep matching
			// integer values.
			query.ProductState = (ProductState)type;
			// The current product ID is always sent with the query, whichever of category or brand
			// was chosen.
			query.ProductId = productId;

			if (isShowbrand)
			{
				// brandId is filled only when isShowbrand is set, so this adds the brand id
				// derived from the current product, or null if none was found.
				query.BrandId = brandId;
			}

			// A null or zero categoryId fails this test, so no class filter is added.
			if (categoryId > 0)
			{
				query.ClassId = categoryId.Value.ToString(CultureInfo.InvariantCulture);
			}

			query.SortBy = OrderBy;
			// Desc of 0, the default, gives descending order; any other value gives ascending.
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
