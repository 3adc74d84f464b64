using System;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System.Collections.Generic;

namespace Lanvoza.Backstage.Controls
{
	[ParseChildren(true)]
    public class ProductSearch : AdminTemplatedWebControl
	{
		#region 事件
		public delegate void ReSearchEventHandler(object sender, EventArgs e);
		public event ReSearchEventHandler ReSearch;
		public void OnReSearch(object sender, EventArgs e)
		{
			if (ReSearch != null) ReSearch(sender, e);
		}

		#endregion

		#region 控件声明
		private Lanvoza.Web.Controls.ProductCategoriesDropDownList dropCategories;
		private Lanvoza.Web.Controls.BrandCategoriesDropDownList dropBrandCategories;
		private Lanvoza.Web.Controls.ProductTypeRadioButtonList radlProductType;
		private Lanvoza.Web.Controls.PageSizeDropDownList dropPageSize;
		private Lanvoza.Web.Controls.IButton btnSearch;
		private TextBox txtSearchText;
		private TextBox txtSKU;
		private TextBox txtMinSalePrice;
		private TextBox txtMaxSalePrice;
        private AgentialRankDropDownList dropAgentRank;

        private MemberRankDropDownList dropMemberRank;
		#endregion

		#region 基础方法
		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductSearch.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			dropCategories = (Lanvoza.Web.Controls.ProductCategoriesDropDownList)FindControl("dropCategories");
			dropBrandCategories = (Lanvoza.Web.Controls.BrandCategoriesDropDownList)FindControl("dropBrandCategories");
			dropPageSize = (Lanvoza.Web.Controls.PageSizeDropDownList)FindControl("dropPageSize");
			btnSearch = ButtonManager.Create(FindControl("btnSearch"));
			txtSKU = (TextBox)FindControl("txtSKU");
			txtSearchText = (TextBox)FindControl("txtSearchText");
			txtMinSalePrice = (TextBox)FindControl("txtMinSalePrice");
			txtMaxSalePrice = (TextBox)FindControl("txtMaxSalePrice");
			radlProductType = (Lanvoza.Web.Controls.ProductTypeRadioButtonList)FindControl("radlProductType");
            dropAgentRank = (AgentialRankDropDownList)FindControl("dropAgentRank");
            dropMemberRank = (MemberRankDropDownList)FindControl("dropMemberRank");
			btnSearch.Click += new EventHandler(btnSearch_Click);
			if (!Page.IsPostBack)
			{
				InitializeValues();
			}

		}

		protected void InitializeValues()
		{
			ProductQuery query = new ProductQuery();
			if (radlProductType != null)
			{
				radlProductType.SelectedValue = query.ProductType;
			}
           
            if (dropAgentRank != null)
			{
				dropAgentRank.DataBind();
			}

            if (dropMemberRank != null)
            {
                dropMemberRank.DataBind();
            }
			if (dropCategories != null)
			{
				dropCategories.DataBind();
			}

			if (dropBrandCategories != null)
			{
				dropBrandCategories.DataBind();
			}
		}
		#endregion

		#region 公开属性
		public int? CategoryId
		{
			get { return this.dropCategories.SelectedValue; }
			set { this.dropCategories.SelectedValue = value; }
		}

		#endregion

		private void btnSearch_Click(object sender, EventArgs e)
		{
			OnReSearch(sender, e);
		}

		public ProductQuery Item
		{
			get
			{
				ProductQuery query = new ProductQuery();
				if (txtSKU != null)
				{
					query.SKU = txtSKU.Text.Trim();
				}
				if (!string.IsNullOrEmpty(query.SKU))
				{
					if (dropPageSize != null)
					{
						query.Page.PageSize = dropPageSize.SelectedValue;
					}

					return query;
				}

				string[] keywords = null;
				string splitString = "$";
			    IList<string> resultKeywords = new List<string>();

				if (txtSearchText != null && txtSearchText.Text.Trim().Length > 0)
				{
					keywords = Regex.Replace(txtSearchText.Text.Trim(), @"\s+", splitString).Split(splitString.ToCharArray());
					foreach (string s in keywords)
					{
						if (!string.IsNullOrEmpty(s))
						{
							resultKeywords.Add(s);
						}
					}
				}
				query.Keywords = resultKeywords;

				if (radlProductType != null)
				{
					query.ProductType = radlProductType.SelectedValue;
				}

				if (dropPageSize != null)
				{
					query.Page.PageSize = dropPageSize.SelectedValue;
				}

				if (dropBrandCategories != null)
				{
					query.BrandId = dropBrandCategories.SelectedValue;
				}

				if (dropCategories != null)
				{
					query.CategoryId = dropCategories.SelectedValue;
				}

				if (txtMinSalePrice != null)
				{
					decimal minSalePrice;
					if (decimal.TryParse(txtMinSalePrice.Text.Trim(), out minSalePrice))
					{
						query.MinSalePrice = minSalePrice;
					}
					else
					{
						query.MinSalePrice = null;
					}
				}

				if (txtMaxSalePrice != null)
				{
					decimal maxSalePrice;
					if (decimal.TryParse(txtMaxSalePrice.Text.Trim(), out maxSalePrice))
					{
						query.MaxSalePrice = maxSalePrice;
					}
					else
					{
						query.MaxSalePrice = null;
					}
				}

				return query;
			}
		}
	}
}
