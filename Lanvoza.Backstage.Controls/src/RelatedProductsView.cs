/*
 * Lets an editor link other products to the current one under relation types. The choices are kept
 * in view state as a type dictionary plus a per-type product list, and both use the same keys.
 * Choosing a category posts back and reloads the product list, and the relate button adds the
 * chosen product under the chosen type. BindRelatedProducts shows one repeater item per type with
 * a grid of its products, and deleting a grid row removes that product, dropping the type when its
 * list becomes empty.
 */
namespace Lanvoza.Backstage.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Lanvoza.Common;
	using Lanvoza.SystemServices;
	using Lanvoza.Web.Controls;
	using Lanvoza.SystemServices;

	/// <summary>
	/// 商品关联商品自定义控件
	/// </summary>
	[ParseChildren(true)]
	public class RelatedProductsView : AdminTemplatedWebControl
	{
		#region 控件声明

		private Repeater rptRelatedTypes;
		private ProductCategoriesDropDownList dropCategories;
		private ProductDropDownList dropProducts;
		private RelatedProductTypeDropDownList dropRelatedTypes;
		private IButton btnRelated;
		#endregion

		#region 重载方法
		/// <summary>
		/// 加载皮肤
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
			{
				// A null SkinName selects the default related-products skin; otherwise SkinName is
				// used.
				ExternalSkinFileName = "Admin/ProductCatalog/View/View-RelatedProducts.ascx";
			}
			else
			{
				ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}

		/// <summary>
		/// 绑定到控件
		/// </summary>
		protected override void AttachChildControls()
		{
			rptRelatedTypes = (Repeater)FindControl("rptRelatedTypes");
			dropCategories = (ProductCategoriesDropDownList)FindControl("dropCategoriesRelated");
			dropProducts = (ProductDropDownList)FindControl("dropProductsRelated");
			dropRelatedTypes = (RelatedProductTypeDropDownList)FindControl("dropRelatedTypes");
			btnRelated = ButtonManager.Create(FindControl("btnRelated"));

			// The category list posts back on change so the product list can follow the chosen
			// category.
			dropCategories.AutoPostBack = true;

			rptRelatedTypes.ItemCreated +=new RepeaterItemEventHandler(rptRelatedTypes_ItemCreated);
			rptRelatedTypes.ItemDataBound +=new RepeaterItemEventHandler(rptRelatedTypes_ItemDataBound);
			if (null != dropCategories)
				dropCategories.SelectedIndexChanged +=new EventHandler(dropCategories_SelectedIndexChanged);
			
			btnRelated.Click +=new EventHandler(btnRelated_Click);
			
			// Both lists are bound only on the first request, so postbacks keep their posted
			// selections.
			if (!Page.IsPostBack)
			{
				dropRelatedTypes.DataBind();
				dropCategories.DataBind();
			}
		}
		#endregion

		#region 事件处理

		/// <summary>
		/// 点击商品分类列表，获取该分类下的商品
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dropCategories_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The selected category becomes the product list's filter, and the list is rebound at
			// once.
			dropProducts.CategoryId = dropCategories.SelectedValue;
			dropProducts.DataBind();
		}

        /// <summary>
        /// 关联商品按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnRelated_Click(object sender, EventArgs e)
		{
			// With no product selected nothing is related and a required message is shown.
			if (dropProducts.SelectedValue == null)
			{
                ShowMsg((string)HttpContext.GetGlobalResourceObject("RelatedProductsView", "IDS_ErrorMessage_RelatedProductRequired"), false);
				return;
			}
			// No selected type maps to id 0, and a blank item text is replaced by the resource's
			// other-type label.
			var relatedTypeId = dropRelatedTypes.SelectedValue.HasValue ? dropRelatedTypes.SelectedValue.Value : 0;
            var relatedText = string.IsNullOrEmpty(dropRelatedTypes.SelectedItem.Text) ? (string)HttpContext.GetGlobalResourceObject("RelatedProductsView", "IDS_FormField_OtherRelatedType") : dropRelatedTypes.SelectedItem.Text;

			if (!RelatedTypes.ContainsKey(relatedTypeId))
			{
				RelatedTypes.Add(relatedTypeId, new RelatedTypeInfo(relatedTypeId, relatedText));
			}

			var productId = dropProducts.SelectedValue.Value;
			// A product list is created the first time a type is used, keeping the keys of
			// RelatedTypes and RelatedProducts in step.
			if (!RelatedProducts.ContainsKey(relatedTypeId))
			{
                RelatedProducts.Add(relatedTypeId, new List<ProductInfo>());
			}

			// Details are loaded by id. A null result is skipped, and a product that Contains
			// already finds in the type's list is not added again.
			var product = ProductCatalog.GetProductDetails(productId, false);
			if (product != null && !RelatedProducts[relatedTypeId].Contains(product))
			{
				RelatedProducts[relatedTypeId].Add(product);
			}
			BindRelatedProducts();
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// 获取或设置商品类型
        /// </summary>
        public Dictionary<int, RelatedTypeInfo> RelatedTypes
		{
			get
			{
				// Created on first read and kept in view state, so entries are serialised with the
				// page.
				if (this.ViewState["RelatedTypes"] == null)
				{
					this.ViewState["RelatedTypes"] = new Dictionary<int, RelatedTypeInfo>();
				}
				return (Dictionary<int, RelatedTypeInfo>)this.ViewState["RelatedTypes"];
			}
			set
			{
				this.ViewState["RelatedTypes"] = value;
			}
		}

        /// <summary>
        /// 获取或设置商品列表
        /// </summary>
        public Dictionary<int, IList<ProductInfo>> RelatedProducts
		{
			get
			{
				// Same lazy view state pattern as RelatedTypes; entries must be serialisable for
				// the page to save them.
				if (this.ViewState["RelatedProducts"] == null)
				{
                    this.ViewState["RelatedProducts"] = new Dictionary<int, IList<ProductInfo>>();
				}
                return (Dictionary<int, IList<ProductInfo>>)this.ViewState["RelatedProducts"];
			}
			set
			{
				this.ViewState["RelatedProducts"] = value;
			}
		}

		#endregion

		#region 公共方法

		/// <summary>
		/// 绑定关联的商品
		/// </summary>
		public void BindRelatedProducts()
		{
			rptRelatedTypes.DataSource = RelatedTypes.Values;
			rptRelatedTypes.DataBind();
		}

		#endregion

		#region 私有方法
		/// <summary>
		/// 根据商品类型编号获取类型商品
		/// </summary>
		/// <param name="relatedTypeId"></param>
		/// <returns></returns>
        private IList<ProductInfo> GetRelatedProducts(int relatedTypeId)
		{
			// Returns null for a type with no list, which leaves that grid with no rows.
			if(this.RelatedProducts.ContainsKey(relatedTypeId))
			{
				return this.RelatedProducts[relatedTypeId];
			}
			return null;
		}
        #endregion

        #region 数据处理事件
        private void grdRelatedProducts_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			// The product id comes from the row's data key. The type id comes from the
			// RelatedTypeId attribute that ItemDataBound writes, because the grid holds no other
			// record of its type.
			int productId = (int)((GridView)sender).DataKeys[e.RowIndex].Value;
			int relatedTypeId = int.Parse(((GridView)sender).Attributes["RelatedTypeId"], CultureInfo.InvariantCulture);
			for (int i = this.RelatedProducts[relatedTypeId].Count - 1; i >= 0; i--)
			{
				if (this.RelatedProducts[relatedTypeId][i].ProductId == productId)
				{
					this.RelatedProducts[relatedTypeId].RemoveAt(i);
					break;
				}
			}
			// Removing the last product drops both the type and its list, so the repeater stops
			// showing an empty type.
			if (this.RelatedProducts[relatedTypeId].Count == 0)
			{
				this.RelatedTypes.Remove(relatedTypeId);
				this.RelatedProducts.Remove(relatedTypeId);
			}
			BindRelatedProducts();
		}

		private void rptRelatedTypes_ItemCreated(object sender, RepeaterItemEventArgs e)
		{
			// ItemCreated also runs when items are rebuilt from view state on postback, so the
			// delete handler is in place before the grid raises RowDeleting.
			if (e.Item.ItemType == ListItemType.AlternatingItem ||
				e.Item.ItemType == ListItemType.EditItem ||
				e.Item.ItemType == ListItemType.Item ||
				e.Item.ItemType == ListItemType.SelectedItem)
			{
				GridView grdRelatedProducts = e.Item.FindControl("grdRelatedProducts") as GridView;
				if (grdRelatedProducts != null)
				{
					grdRelatedProducts.RowDeleting +=new GridViewDeleteEventHandler(grdRelatedProducts_RowDeleting);
				}
			}
		}

		private void rptRelatedTypes_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.AlternatingItem ||
				e.Item.ItemType == ListItemType.EditItem ||
				e.Item.ItemType == ListItemType.Item ||
				e.Item.ItemType == ListItemType.SelectedItem)
			{
				Label lbTypeId = e.Item.FindControl("lblRelatedTypeId") as Label;
                // The type id is read from the skin's label text, which must be an
                // invariant-culture integer or Convert throws.
                int relatedTypeId = Convert.ToInt32(lbTypeId.Text, CultureInfo.InvariantCulture);
				GridView grdRelatedProducts = e.Item.FindControl("grdRelatedProducts") as GridView;
				if (grdRelatedProducts != null)
				{
					// The attribute stores the type id for grdRelatedProducts_RowDeleting to read.
					grdRelatedProducts.Attributes.Add("RelatedTypeId", relatedTypeId.ToString(CultureInfo.InvariantCulture));
					grdRelatedProducts.DataSource = GetRelatedProducts(relatedTypeId);
					grdRelatedProducts.DataBind();
				}
			}
		}
		#endregion

		/// <summary>
		/// Exposes EnsureChildControls so a caller can make sure the repeater and lists exist
		/// before calling BindRelatedProducts.
		/// </summary>
		public void EnsureControls()
		{
			EnsureChildControls();
		}
	}

}
