/*
 * Admin page that lists engaged promotions of every type, with single and bulk deletion. Paging
 * and grid rebind requests requery through BindPromoteSales. While each row binds, its numeric
 * promote type picks a display name and the edit page for that type. Successful deletions rebind
 * the list before their message is shown.
 */
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
	[PrivilegeCheck(Privilege.EngagedPromoteSales), ParseChildren(true)]
    public class EngagedPromoteSales : AdminFramedTemplatedWebControl
	{
		
		private CustomGridView grdPromoteSales;
		private ASPNET.WebControls.Pager pager;
		private LinkButton lbtnDeleteCheck;

		protected override void AttachChildControls()
		{
			this.grdPromoteSales = (CustomGridView)this.FindControl("grdPromoteSales");
			this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
			this.lbtnDeleteCheck = (LinkButton)this.FindControl("lbtnDeleteCheck");

			grdPromoteSales.RowDataBound += new GridViewRowEventHandler(grdPromoteSales_RowDataBound);
			lbtnDeleteCheck.Click += new EventHandler(this.lbtnDeleteCheck_Click);

			grdPromoteSales.RowDeleting += new GridViewDeleteEventHandler(grdPromoteSales_RowDeleting);
			this.grdPromoteSales.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdPromoteSales_ReBindData);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);

			if (!Page.IsPostBack)
			{
				BindPromoteSales();
			}

		}

		/// <summary>
		/// The page size comes from PromoteSalesQuery's default; the page index and sort come from
		/// the pager and grid, and the out count sets the pager total.
		/// </summary>
		private void BindPromoteSales()
		{
			PromoteSalesQuery query = new PromoteSalesQuery();
			pager.PageSize = query.Page.PageSize;
			query.Page.PageIndex = pager.PageIndex;
			query.Page.SortBy = this.grdPromoteSales.SortOrderBy;
			query.Page.SortOrder = this.grdPromoteSales.SortOrder;
			int count = 0;
			grdPromoteSales.DataSource = Promotion.GetEngatedPromotes(query, out count);
			grdPromoteSales.DataBind();

			pager.TotalRecords = count;
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}

		/// <summary>
		/// Fills in the type name and edit link of each data row from the number in lblPromoteType.
		/// Codes 1 to 5 map to present, discount, fee-free, buy-to-send and quantity discount, each
		/// with its own edit URL that carries the row's key. Any other code leaves the label and
		/// link as they are.
		/// </summary>
		private void grdPromoteSales_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// The row's data key is the promotion id that is passed into the edit URL.
				int key = Globals.SafeInt(grdPromoteSales.DataKeys[e.Row.RowIndex].Value.ToString(),0);
				Label lblPromoteType = (Label)e.Row.FindControl("lblPromoteType");
				Label lblPromoteTypeName = (Label)e.Row.FindControl("lblPromoteTypeName");
				HyperLink linkEdit = (HyperLink)e.Row.FindControl("lnkEdit");
				// int.Parse throws FormatException if the label text is not a whole number.
				if (int.Parse(lblPromoteType.Text, CultureInfo.InvariantCulture) == 2)
				{
					lblPromoteTypeName.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeDropDownList_PromoteType_Discount");
                    linkEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editdiscount", new object[] { key });
				}
				if (int.Parse(lblPromoteType.Text, CultureInfo.InvariantCulture) == 3)
				{
					lblPromoteTypeName.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeDropDownList_PromoteType_Fee");
                    linkEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editfeefree", new object[] { key });
				}
				if (int.Parse(lblPromoteType.Text, CultureInfo.InvariantCulture) == 4)
				{
					lblPromoteTypeName.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeDropDownList_PromoteType_Give");
                    linkEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editbuytosend", new object[] { key });
				}
				if (int.Parse(lblPromoteType.Text, CultureInfo.InvariantCulture) == 1)
				{
					lblPromoteTypeName.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeDropDownList_PromoteType_Present");
                    linkEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editpresent", new object[] { key });
				}
				if (int.Parse(lblPromoteType.Text, CultureInfo.InvariantCulture) == 5)
				{
					lblPromoteTypeName.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeDropDownList_PromoteType_QuantityDiscount");
                    linkEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editquantitydiscount", new object[] { key });
				}
				
			}
		}

		private void grdPromoteSales_ReBindData(object sender)
		{
			BindPromoteSales();
		}

		/// <summary>
		/// Deletes the promotion in the clicked row; the list is rebound only on success, and the
		/// message reflects the result.
		/// </summary>
		private void grdPromoteSales_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			int actvityId = (int)this.grdPromoteSales.DataKeys[e.RowIndex].Value;
			bool isSuccess = Promotion.DeletePromote(actvityId);

			if (isSuccess)
			{
				this.BindPromoteSales();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_Message_DeletePromote_Success"), true);
			}
			else
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_Message_DeletePromote_Error"), false);
			}
		}

		/// <summary>
		/// Deletes each checked promotion on the current page one at a time, counting both checked
		/// rows and successful deletions.
		/// </summary>
		private void lbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			CheckBox ck;
			int Checked = 0;
			int deleteCount = 0;
			foreach (GridViewRow row in this.grdPromoteSales.Rows)
			{
				ck = (CheckBox)row.FindControl("checkboxCol");
				if (ck.Checked)
				{
					Checked++;
					bool isSuccess = Promotion.DeletePromote(int.Parse(this.grdPromoteSales.DataKeys[row.RowIndex].Value.ToString(), CultureInfo.InvariantCulture));
					if (isSuccess)
					{
						deleteCount++;
					}
				}
			}
			// With none checked a warning is shown. If every delete failed, an error is shown.
			// Otherwise the list is rebound and success is reported, so 3 checked and 1 deleted
			// still reports success.
			if (Checked == 0)
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_Message_UnCheck"), false, true);
			}
			else if (deleteCount == 0)
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_Message_DeletePromote_Error"), false);
			}
			else
			{
				BindPromoteSales();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_Message_DeletePromote_Success"), true);
			}
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.BindPromoteSales();
		}
	} 
}
