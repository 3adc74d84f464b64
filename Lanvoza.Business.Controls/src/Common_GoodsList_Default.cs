/*
 * Lists products chosen by Type in a repeater loaded from an external skin. The products come
 * either from a stored product list identified by ListId, or from a subject list sorted by OrderBy
 * and filtered by category. On the first request, AttachChildControls reads categoryId from the
 * query string, keeps it only when it is positive, and binds the result of GetDataSource.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class Common_GoodsList_Default : TemplatedWebControl
	{
		private CustomRepeater rptListItems;
		private RepeatDirection repeatDirection;
        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

		private int repeatRows = 3;
		/// <summary>
		/// Backed by repeatRows, with a default of three columns.
		/// </summary>
		public int RepeatColumns
		{
			get { return repeatRows; }
			set { repeatRows = value; }
		}

		private string orderBy = "AddedDate";
		public string OrderBy
		{
			get { return orderBy; }
			set { orderBy = value; }
		}

		/// <summary>
		/// A value of 0 sorts descending. Any other value sorts ascending.
		/// </summary>
		private int desc = 0;
		public int Desc
		{
			get { return desc; }
			set { desc = value; }
		}

		private int type = 0;
		public int Type
		{
			get { return type; }
			set { type = value; }
		}

		private int? productListId = null;

		public int? ListId
		{
			get { return productListId; }
			set { productListId = value; }
		}

		private int? maxNum = null;

        public int? MaxNum
        {
			get
			{
				// Zero and negative values read as null, so callers never see a limit that is not
				// positive.
				if (maxNum ==null || maxNum <= 0)
				{
					return null;
				}
				else
				{
					return maxNum;
				}
			}
			set { maxNum = value; }
        }

		/// <summary>
		/// Stays null unless the query string carries a positive categoryId. For example,
		/// categoryId=0 leaves it null and every category is passed on as null.
		/// </summary>
		private int? classId = null;

		protected override void OnInit(EventArgs e)
		{
			if (null == this.SkinName)
			{
				this.ExternalSkinFileName = "Tags/Common_GoodsList/Skin-Common_GoodsList_Default.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			rptListItems = (CustomRepeater)FindControl("rptListItems");

			rptListItems.RepeatDirection = this.RepeatDirection;
			rptListItems.RepeatColumns = this.RepeatColumns;

			if (!Page.IsPostBack)
			{
				int categoryId = 0;
				if (Page.Request.QueryString["categoryId"] != null)
				{
					categoryId = Globals.SafeInt(Page.Request.QueryString["categoryId"].ToString(), 0);
				}
				if (categoryId > 0)
				{
					classId = categoryId;
				}

				BindList(this.classId);
			}
		}

		private void BindList(int? classId)
		{
			rptListItems.DataSource = GetDataSource(classId);
			rptListItems.DataBind();
		}

		private IList<ProductBrowseItem> GetDataSource(int? classId)
		{
			// A product-list type with no ListId returns null, so the repeater is bound to a null
			// source.
			if (Type == (int)ProductState.ProductList && ListId == null) return null;
			// The pager carries only the sort settings, and only the subject-list branch receives
			// it.
			Pagination pager = new Pagination();
			pager.SortBy = this.OrderBy;
			if (this.Desc == 0)
				pager.SortOrder = "Desc";
			else
				pager.SortOrder = "Asc";

			if (Type == (int)ProductState.ProductList)
			{
				return BrowseWizard.GetProductListItems(ListId.Value,MaxNum);
			}
			else
			{
				return BrowseWizard.GetSubjectList((ProductState)Type, MaxNum, pager, classId);
			}
		}

	}
}
