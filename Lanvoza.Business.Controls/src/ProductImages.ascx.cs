/*
 * Shows the images of the product named by the ProductId query value. A DataList lists the
 * product's image rows sorted by ImageTypeId, and a ProductImagePreview displays images. The first
 * request binds both the list and the preview. Clicking a list row rebinds the preview for that
 * row's image type. The View All link rebinds it with only the product id set by this code.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[System.Web.UI.ParseChildren(true)]
	public class ProductImages : Lanvoza.Web.Controls.TemplatedWebControl
	{
		protected override void OnInit(EventArgs e)
		{

			if (SkinName == null)
			{
				this.ExternalSkinFileName = "ProductBrowse/Skin-ProductImages.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}


			base.OnInit(e);
		}

		#region "嘀札表"

		private ProductImagePreview displayImg;
		private System.Web.UI.WebControls.DataList dlistImageTypes;
		private System.Web.UI.WebControls.LinkButton lkbViewAll;

		protected override void AttachChildControls()
		{
			this.dlistImageTypes = (System.Web.UI.WebControls.DataList)FindControl("dlistImageTypes");
			this.displayImg = (ProductImagePreview)FindControl("displayImg");
			this.lkbViewAll = (System.Web.UI.WebControls.LinkButton)FindControl("lkbViewAll");

			// dlistImageTypes, lkbViewAll and displayImg are used without null checks, so the skin
			// must provide all three. The handlers are attached on every request so postback
			// events reach them.
			dlistImageTypes.ItemCommand += new System.Web.UI.WebControls.DataListCommandEventHandler(dlistImageTypes_ItemCommand);
			lkbViewAll.Click += new EventHandler(lkbViewAll_Click);
			PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("ProductImages", "IDS_PageTitle"), HiContext.Current.Context);

			if (!Page.IsPostBack)
			{
				displayImg.ProductId = GetProductId;

				BindImageTypes();
				displayImg.BindImages();
			}
		}


		#endregion

		#region "议"

		private void lkbViewAll_Click(object sender, EventArgs e)
		{
			displayImg.ProductId = GetProductId;
			displayImg.BindImages();
		}

		private void dlistImageTypes_ItemCommand(object source, System.Web.UI.WebControls.DataListCommandEventArgs e)
		{
			if (e.CommandName == "ItemCommand")
			{
				// The row's data key is converted with the invariant culture. For example, a
				// clicked row whose key is "3" sets ImageTypeId 3 on the preview before rebinding.
				int typeId = Convert.ToInt32(dlistImageTypes.DataKeys[e.Item.ItemIndex].ToString(), CultureInfo.InvariantCulture);

				displayImg.ProductId = GetProductId;
				displayImg.ImageTypeId = typeId;
				displayImg.BindImages();
			}
		}

		#endregion

		#region "楳"

		/// <summary>
		/// Sorting goes through the table's DefaultView, and ToTable copies the rows in that order
		/// into a new table, which becomes the DataList source.
		/// </summary>
		public void BindImageTypes()
		{
			int productId = GetProductId;
			DataTable dt = ProductCatalog.GetProductImages(productId).Tables[0];
			DataView dv = dt.DefaultView;
			dv.Sort = "ImageTypeId";
			dt = dv.ToTable();
			dlistImageTypes.DataSource = dt;
			dlistImageTypes.DataBind();
		}

		/// <summary>
		/// Reads the query string on each access, with 0 as the fallback given to Globals.SafeInt.
		/// </summary>
		protected int GetProductId
		{
			get
			{
				return Globals.SafeInt((this.Page.Request.QueryString["ProductId"]), 0);

			}

		}
		#endregion

	}
}
