/*
 * Lists all product categories in one grid and handles row actions on it: moving a category up or
 * down, removing its icon, and deleting it. Each row action calls ProductCatalog and then rebinds
 * the whole list. Row binding styles each row by its depth.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
	[PrivilegeCheck(Privilege.ProductCategoryAdmin), ParseChildren(true)]
	public class ManageCategories : AdminFramedTemplatedWebControl
	{
		private GridView grdTopCategries;
		protected override void AttachChildControls()
		{
			this.grdTopCategries = (GridView)this.FindControl("grdTopCategries");
			this.grdTopCategries.RowDeleting += new GridViewDeleteEventHandler(this.grdTopCategries_RowDeleting);
			this.grdTopCategries.RowCommand += new GridViewCommandEventHandler(this.grdTopCategries_RowCommand);
			this.grdTopCategries.RowDataBound += new GridViewRowEventHandler(this.grdTopCategries_RowDataBound);
			if (!Page.IsPostBack)
			{
				this.BindData();
			}
		}
		/// <summary>
		/// Sets the first cell's class from the depth, e.g. depth 2 gives productcag2, and shows
		/// the image span only on depth-1 rows.
		/// </summary>
		private void grdTopCategries_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				int depth = (int)DataBinder.Eval(e.Row.DataItem, "Depth");
				string text = DataBinder.Eval(e.Row.DataItem, "Name").ToString();
				e.Row.Cells[0].CssClass = "productcag" + depth.ToString();
				if (depth != 1)
				{
					HtmlGenericControl htmlGenericControl = e.Row.FindControl("spShowImage") as HtmlGenericControl;
					htmlGenericControl.Visible = false;
				}
				Label label = e.Row.FindControl("lblCategoryName") as Label;
				label.Text = text;
			}
		}
		private void BindData()
		{
			this.grdTopCategries.DataSource = ProductCatalog.GetCategories();
			this.grdTopCategries.DataBind();
		}
		private void grdTopCategries_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			// The row is found through the naming container of the control that raised the
			// command, and its data key gives the category id.
			int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
			int categoryId = (int)this.grdTopCategries.DataKeys[rowIndex].Value;
			// Fall maps to CategoryZIndex.Increase and Rise to Reduce; any other command name goes
			// straight to the rebind.
			if (e.CommandName == "Fall")
			{
				ProductCatalog.SwapCategorySequence(categoryId, CategoryZIndex.Increase);
			}
			else
			{
				if (e.CommandName == "Rise")
				{
					ProductCatalog.SwapCategorySequence(categoryId, CategoryZIndex.Reduce);
				}
				else
				{
					if (e.CommandName == "DeleteImage")
					{
						// The stored image is deleted only when an icon URL is set; the URL is
						// then cleared and the category saved in either case.
						CategoryInfo category = ProductCatalog.GetCategory(categoryId);
						if (!string.IsNullOrEmpty(category.IconUrl))
						{
							HiUploader.DeleteImage(category.IconUrl);
						}
						category.IconUrl = string.Empty;
						ProductCatalog.UpdateCategory(category);
					}
				}
			}
			this.BindData();
		}
		private void grdTopCategries_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			CategoryActionStatus categoryActionStatus = ProductCatalog.DeleteCategory((int)this.grdTopCategries.DataKeys[e.RowIndex].Value);
			if (categoryActionStatus == CategoryActionStatus.Success)
			{
				// The data key is read again after a successful delete to look up the icon; the
				// null check covers a category that no longer comes back.
				CategoryInfo category = ProductCatalog.GetCategory((int)this.grdTopCategries.DataKeys[e.RowIndex].Value);
				if (category != null && !string.IsNullOrEmpty(category.IconUrl))
				{
					HiUploader.DeleteImage(category.IconUrl);
				}
				this.grdTopCategries.SelectedIndex = -1;
				this.BindData();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_Success"), true);
				return;
			}
			// Sub-categories or products block deletion, each with its own message; any other
			// status except success gives a generic error.
			if (categoryActionStatus == CategoryActionStatus.HaveSubCategory)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_DeleteForbid"), false, true);
				return;
			}
			if (categoryActionStatus == CategoryActionStatus.HaveProducts)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_DeleteForbidProducts"), false, true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductCategories", "IDS_ErrorMessage_UnKnowError"), false);
		}
	}
}
