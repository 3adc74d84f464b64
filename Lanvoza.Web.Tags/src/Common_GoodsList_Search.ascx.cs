/*
 * Hosts the skin's search-result DataList, which is filled from outside through DataSource and
 * DataBind; the control itself only sets layout. The constructor fixes the ID to TagID, and the
 * overridden ID setter ignores changes. Assigning DataSource first ensures child controls exist,
 * so the DataList found in AttachChildControls is ready to hold the results.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Common_GoodsList_Search : AscxTemplatedWebControl
	{
		public const string TagID = "list_Common_GoodsList_Search";

		private DataList rptSearchProducts;
		private RepeatDirection repeatDirection = RepeatDirection.Vertical;
		private int repeatColumns = 1;
		/// <summary>
		/// Taken from the current site settings when the control is constructed. Setting PageSize
		/// afterwards overrides it.
		/// </summary>
		private int pageSize = Lanvoza.SystemServices.HiContext.Current.SiteSettings.PageSize;


		public Common_GoodsList_Search()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			// Every assignment is dropped, so the ID stays TagID.
			set { }
		}

		protected override void OnInit(System.EventArgs e)
		{
			if (SkinName == null)
			{
				SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_Search.ascx";
			}

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			rptSearchProducts = (DataList)FindControl("rptSearchProducts");
			rptSearchProducts.RepeatDirection = RepeatDirection;
			rptSearchProducts.RepeatColumns = RepeatColumns;
		}
		[Browsable(false)]
		public object DataSource
		{
			get { return rptSearchProducts.DataSource; }
			set
			{
				// Forces AttachChildControls to run, so the DataList lookup has happened before
				// the value is stored on it.
				EnsureChildControls();
				rptSearchProducts.DataSource = value;
			}
		}

		public override void DataBind()
		{
			// Guarantees the DataList was looked up before it is bound.
			this.EnsureChildControls();
			rptSearchProducts.DataSource = DataSource;
			rptSearchProducts.DataBind();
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
