/*
 * Hosts the skin's group-buy DataList, whose data comes from outside: a caller sets DataSource and
 * calls DataBind, and this control only applies layout. The constructor pins the ID to TagID, and
 * the ID setter drops any assignment. Setting DataSource forces child controls to be created
 * first, so the DataList found in AttachChildControls exists to receive the data.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Common_GoodsList_GroupBuy : AscxTemplatedWebControl
	{
		public const string TagID = "Common_GoodsList_GroupBuy";

		private DataList rptGroupBuyProducts;
		private RepeatDirection repeatDirection = RepeatDirection.Vertical;
		private int repeatColumns = 1;
		/// <summary>
		/// Read from the current site settings each time the control is constructed. A later
		/// PageSize assignment replaces it.
		/// </summary>
		private int pageSize = Lanvoza.SystemServices.HiContext.Current.SiteSettings.PageSize;


		public Common_GoodsList_GroupBuy()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			// Ignores every assigned value, so neither markup nor code can move the ID away from
			// TagID.
			set { }
		}

		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
			{
				SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_GroupBuy.ascx";
			}

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			rptGroupBuyProducts = (DataList)FindControl("rptGroupBuyProducts");
			rptGroupBuyProducts.RepeatDirection = RepeatDirection;
			rptGroupBuyProducts.RepeatColumns = RepeatColumns;
		}
		[Browsable(false)]
		public object DataSource
		{
			get { return rptGroupBuyProducts.DataSource; }
			set
			{
				// Creates child controls first, so the DataList has been looked up even when
				// DataSource is set early in the page lifecycle.
				EnsureChildControls();
				rptGroupBuyProducts.DataSource = value;
			}
		}

		public override void DataBind()
		{
			// Makes sure the DataList has been found before binding when DataBind is called.
			this.EnsureChildControls();
			rptGroupBuyProducts.DataSource = DataSource;
			rptGroupBuyProducts.DataBind();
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

		public int PageSize
		{
			get { return pageSize; }
			set { pageSize = value; }
		}
	}
}
