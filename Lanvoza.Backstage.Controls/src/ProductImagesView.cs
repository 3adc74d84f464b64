/*
 * Keeps a working list of product images, grouped by image type, in view state so it survives
 * postbacks. The add button appends the selector's image under the chosen type and registers that
 * type the first time it is used. BindImages binds the outer DataList to the types, and each row's
 * ItemDataBound fills an inner list with that type's images. Delete commands from the inner lists,
 * wired in ItemCreated, remove one image and rebind.
 */
namespace Lanvoza.Backstage.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Lanvoza.Web.Controls;
	using Lanvoza.Common;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;

	/// <summary>
	/// 商品图片自定义控件
	/// </summary>
	[ParseChildren(true)]
	public class ProductImagesView : AdminTemplatedWebControl
	{
		#region 控件声明

		private DataList rptImagesTypes;
		private ProductImageTypeDropDownList dropImageTypes;
		private ImageUploadSelector imageSelector;
		private TextBox txtDescription;
		private IButton btnAdd;
		#endregion

		#region 重载方法
		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
			{
				// A null SkinName selects the default image view skin; otherwise SkinName is used.
				ExternalSkinFileName = "Admin/ProductCatalog/View/View-ProductImages.ascx";
			}
			else
			{
				ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}

        /// <summary>
        /// 绑定数据到控件
        /// </summary>
		protected override void AttachChildControls()
		{
			rptImagesTypes = (DataList)FindControl("rptImagesTypes");
			dropImageTypes = (ProductImageTypeDropDownList)FindControl("dropImageTypes");
            imageSelector = (ImageUploadSelector)FindControl("imageSelector");
			txtDescription = (TextBox)FindControl("txtDescription");
			btnAdd = ButtonManager.Create(FindControl("btnAdd"));

			rptImagesTypes.ItemDataBound +=new DataListItemEventHandler(rptImagesTypes_ItemDataBound);
			rptImagesTypes.ItemCreated +=new DataListItemEventHandler(rptImagesTypes_ItemCreated);
			btnAdd.Click +=new EventHandler(btnAdd_Click);
			
			// The image type list is bound only on the first request; on postbacks it keeps the
			// posted selection instead of being rebound.
			if (!Page.IsPostBack)
			{
				dropImageTypes.DataBind();
			}
		}

		#endregion

		#region 事件处理

		/// <summary>
		/// 增加图片按钮点击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAdd_Click(object sender, EventArgs e)
		{
            // Without an image URL from the selector nothing is added and a required-field message
            // is shown.
            if (string.IsNullOrEmpty(this.imageSelector.ImageUrl) || this.imageSelector.ImageUrl.Length == 0)
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductImagesView", "IDS_ErrorMessage_ImageUrlRequired"), false);
				return;
			}

			// No selected value maps to type id 0; a blank item text is replaced by the resource's
			// other-type label.
			var imageTypeId = dropImageTypes.SelectedValue.HasValue ? dropImageTypes.SelectedValue.Value : 0;
			var imageText = string.IsNullOrEmpty(dropImageTypes.SelectedItem.Text) ? (string)HttpContext.GetGlobalResourceObject("ProductImagesView", "IDS_FormField_OtherImageType") : dropImageTypes.SelectedItem.Text;
			
			// Each type is registered once, so later images of the same type join the existing
			// group.
			if (!ImageTypes.ContainsKey(imageTypeId))
			{
				ImageTypes.Add(imageTypeId, new ImageTypeInfo(imageTypeId, imageText));
			}

			// A new id is one more than the id of the last image in the list, so images with ids
			// 1, 2, 3 give 4, and an empty list starts at 1.
			var newImageTypeId = Images.Count > 0 ? Images[Images.Count - 1].ProductImageId + 1 : 1;
            Images.Add(new ProductImageInfo(newImageTypeId, 0, imageTypeId, txtDescription.Text.Trim(), this.imageSelector.ImageUrl));

			//清除原先填写的信息
            this.imageSelector.ImageUrl = string.Empty;
			txtDescription.Text = string.Empty;
			// Rebinding shows the new image under its type at once.
			BindImages();
		}

		#endregion

		#region 公共属性

		/// <summary>
		/// 获取或设置该商品的所有图片类型
		/// </summary>
		public Dictionary<int, ImageTypeInfo> ImageTypes
		{
			get
			{
				// Created on first read and stored in view state, so it is serialised with the
				// page and its entries must be serialisable.
				if (this.ViewState["ImageTypes"] == null)
				{
					this.ViewState["ImageTypes"] = new Dictionary<int, ImageTypeInfo>();
				}
				return (Dictionary<int, ImageTypeInfo>)this.ViewState["ImageTypes"];
			}
			set
			{
				this.ViewState["ImageTypes"] = value;
			}
		}

		/// <summary>
		/// 获取或设置所有的商品图片列表
		/// </summary>
		public IList<ProductImageInfo> Images
		{
			get
			{
				if (this.ViewState["Images"] == null)
				{
					this.ViewState["Images"] = new List<ProductImageInfo>();
				}
				return (IList<ProductImageInfo>)this.ViewState["Images"];
			}
			set
			{
				this.ViewState["Images"] = value;
			}
		}

		#endregion

		#region 共有方法

		/// <summary>
		/// 绑定图片信息
		/// </summary>
		public void BindImages()
		{
			// Only the types become rows; each row's images are bound in
			// rptImagesTypes_ItemDataBound.
			this.rptImagesTypes.DataSource = this.ImageTypes.Values;
			this.rptImagesTypes.DataBind();
		}

		#endregion

		#region 私有方法

		/// <summary>
		/// 根据图片类型编号获取该类型的图片列表
		/// </summary>
		/// <param name="imageTypeId"></param>
		/// <returns></returns>
		private IList<ProductImageInfo> GetImages(int imageTypeId)
		{
            // Returns a new list of the images with the given type, in list order, and an empty
            // list when none match.
            IList<ProductImageInfo> pIs = new List<ProductImageInfo>();
			foreach (ProductImageInfo pi in this.Images)
			{
                if (pi.ImageTypeId == imageTypeId)
				{
					pIs.Add(pi);
				}
			}
			return pIs;
		}
		#endregion

		#region 数据绑定事件
		private void rptImagesTypes_ItemCreated(object sender, DataListItemEventArgs e)
		{
			// ItemCreated also runs when rows are rebuilt from view state on postback, so the
			// delete handler is attached here and reaches the inner list before its command fires.
			if (e.Item.ItemType == ListItemType.AlternatingItem ||
				e.Item.ItemType == ListItemType.EditItem ||
				e.Item.ItemType == ListItemType.Item ||
				e.Item.ItemType == ListItemType.SelectedItem)
			{
				DataList dlstImages = e.Item.FindControl("dlstImages") as DataList;
				if (dlstImages != null)
				{
					dlstImages.DeleteCommand += new DataListCommandEventHandler(dlstImages_DeleteCommand);
				}
			}
		}
		private void dlstImages_DeleteCommand(object source, DataListCommandEventArgs e)
		{
			// The command argument carries the image id; the loop removes the first match found
			// from the end and stops.
			int productImageId = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture);
			for (int i = Images.Count - 1; i >= 0; i--)
			{
				if (Images[i].ProductImageId == productImageId)
				{
					Images.RemoveAt(i);
					break;
				}
			}
			// Types are cleared only when the whole image list is empty; otherwise every
			// registered type stays bound.
			if (Images.Count == 0)
			{
				ImageTypes.Clear();
			}
			BindImages();
		}

		private void rptImagesTypes_ItemDataBound(object sender, DataListItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.AlternatingItem ||
				e.Item.ItemType == ListItemType.EditItem ||
				e.Item.ItemType == ListItemType.Item ||
				e.Item.ItemType == ListItemType.SelectedItem)
			{
                // The row's data key gives the type id that filters the inner list.
                int imageTypeId = Convert.ToInt32(this.rptImagesTypes.DataKeys[e.Item.ItemIndex], CultureInfo.InvariantCulture);
				DataList dlstImages = e.Item.FindControl("dlstImages") as DataList;
				if (dlstImages != null)
				{
					dlstImages.DataSource = this.GetImages(imageTypeId);
					dlstImages.DataBind();
				}
			}
		}

		#endregion

		/// <summary>
		/// Exposes EnsureChildControls so a caller can make sure the skin's controls exist before
		/// calling BindImages or reading the lists.
		/// </summary>
		public void EnsureControls()
		{
			EnsureChildControls();
		}
	}

}
