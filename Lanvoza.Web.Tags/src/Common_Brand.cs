/*
 * Brand list that loads an .ascx skin, finds its DataList and fills it with the brand categories
 * on the first request, optionally cut down to MaxNum rows; a companion literal is pinned to its
 * TagID.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 品牌列表
	/// </summary>
	[ParseChildren(true)]
	public class Common_Brand : AscxTemplatedWebControl
	{
		private DataList dlstBrandList;

		private int repeatColumns = 3;

		private RepeatDirection repeatDirection;

		/// <summary>
		/// Null shows every brand, a positive value caps the count, and zero or less leaves the
		/// list unbound.
		/// </summary>
		private int? maxNum;

		public int RepeatColumns
		{
			get { return repeatColumns; }
			set { repeatColumns = value; }
		}
		
		public RepeatDirection RepeatDirection 
		{
			get { return repeatDirection; }
			set { repeatDirection = value; }
		}

		public int? MaxNum 
		{
			get { return maxNum; }
			set { maxNum = value; }
		}

		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
				this.SkinName = "/ascx/tags/Skin-BrandList.ascx";

			base.OnInit(e);
		}
		protected override void AttachChildControls()
		{
			this.dlstBrandList = (DataList)this.FindControl("dlstBrandList");

			this.dlstBrandList.RepeatDirection = this.RepeatDirection;

			this.dlstBrandList.RepeatColumns = this.RepeatColumns;

			// Data is loaded only on the first request, not on postbacks.
			if (!Page.IsPostBack)
			{
				BindData();
			}
		}

		private void BindData()
		{

			DataTable brands = ProductCatalog.GetBrandCategories(true, true);

			if (this.MaxNum == null)
			{
				this.dlstBrandList.DataSource = brands;
				this.dlstBrandList.DataBind();
				return;
			}

			if (this.MaxNum > 0)
			{
				// Keeps the smaller of MaxNum and the row count, removing rows from the end; for
				// example, 12 rows with MaxNum 5 drops the last 7, while MaxNum 20 drops none.
				int count = this.MaxNum.Value < brands.Rows.Count ? this.MaxNum.Value : brands.Rows.Count;
				while (brands.Rows.Count > count)
				{
					brands.Rows.RemoveAt(brands.Rows.Count - 1);//每次减去最后一个
				}
				this.dlstBrandList.DataSource = brands;
				this.dlstBrandList.DataBind();
				
			}
		}

	}

	/// <summary>
	/// 品牌简介
	/// </summary>
	public class Common_Brand_Description : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Common_Brand_Description";

		public override string ID { get { return base.ID; } set { } }

		public Common_Brand_Description()
		{
			base.ID = TagID;
		}
	}
}
