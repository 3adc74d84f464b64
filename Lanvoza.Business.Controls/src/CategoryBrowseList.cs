/*
 * Renders a two-level category browser from an external skin. Main categories fill a DataList. As
 * each row binds, the nested repeater in that row is filled with that category's subcategories.
 * Data is only loaded on the first request; postbacks rely on the lists' restored state.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class CategoryBrowseList : TemplatedWebControl
	{
		private DataList dlstMainCategories;

		protected override void OnInit(System.EventArgs e)
		{
			if (base.SkinName == null)
			{
				this.ExternalSkinFileName = "Tags/Skin-CategoryBrowse.ascx";
			}
			else
			{
				this.ExternalSkinFileName = base.SkinName;
			}

			base.OnInit(e);
		}
		protected override void AttachChildControls()
		{
			this.dlstMainCategories = (DataList)this.FindControl("dlstMainCategories");
			// The handler is attached before BindList so that every main-category row gets its
			// subcategories during the same DataBind call.
			this.dlstMainCategories.ItemDataBound += new DataListItemEventHandler(this.dlstMainCategories_ItemDataBound);
			if (!this.Page.IsPostBack)
				this.BindList();
		}
		private void dlstMainCategories_ItemDataBound(object sender, DataListItemEventArgs e)
		{
			CustomRepeater repeater = (CustomRepeater)e.Item.FindControl("rptSubCategories");
			// The row's entry in DataKeys, parsed as an int, selects which subcategories are
			// loaded.
			repeater.DataSource = ProductCatalog.GetSubCategories(int.Parse(this.dlstMainCategories.DataKeys[e.Item.ItemIndex].ToString()));
			repeater.DataBind();
		}

		private void BindList()
		{
			this.dlstMainCategories.DataSource = ProductCatalog.GetMainCategories();
			this.dlstMainCategories.DataBind();
		}
	}
}
