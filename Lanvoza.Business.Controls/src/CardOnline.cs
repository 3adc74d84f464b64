/*
 * Shows the signed-in user's card items as a paged list and, when a row raises the list's delete
 * event, shows the card records for that row's item in a second grid instead. AttachChildControls
 * finds the skin's controls and wires the pager and delete events, binding the first page only on
 * the first request. Later page changes rebind through the pager handler.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	public class CardOnline : UserTemplatedWebControl
	{
		Common_MyCard_CardList grdCardProduct;
		Lanvoza.Web.Controls.CurrentPage currentPage;
		ASPNET.WebControls.Pager pager;
		Common_MyCard_ExtCard grdCardRecords;

		/// <summary>
		/// When no SkinName is set, the default user skin is loaded.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "User/Skin-CardOnline.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{

			// The skin must contain controls with these IDs and types; a missing one leaves a null
			// field, and the event hookups below would then throw.
			this.currentPage = (Lanvoza.Web.Controls.CurrentPage)this.FindControl("currentPage");
			this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
			this.grdCardProduct = (Common_MyCard_CardList)this.FindControl("list_Common_MyCard_CardList");
			this.grdCardRecords = (Common_MyCard_ExtCard)this.FindControl("list_Common_MyCard_ExtCard");
			this.grdCardProduct.DeleteEvent += new Common_MyCard_CardList.DeleteEventHandler(grdCardProduct_DeleteEvent);
			this.pager.IndexChanged += new EventHandler(pager_IndexChanged);

			Lanvoza.Web.Controls.PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("CardOnline", "IDS_PageTitle"), Lanvoza.SystemServices.HiContext.Current.Context);
			// Postbacks skip this; the list is rebound by pager_IndexChanged when the page
			// changes.
			if (!Page.IsPostBack)
			{
				this.BindCardProduct();
			}
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.BindCardProduct();
		}

		private void grdCardProduct_DeleteEvent(object sender, GridViewDeleteEventArgs e)
		{
			// The row's data key must be a boxed long, or this unboxing cast throws.
			long itemId = (long)grdCardProduct.DataKeys[e.RowIndex].Value;
			this.RecordBind(itemId);
		}

		private void BindCardProduct()
		{
			Pagination page = new Pagination();
			page.PageIndex = this.pager.PageIndex;
			RecordTable table = UserControlPanel.GetOrderCardItem(page);
			this.grdCardProduct.DataSource = table.Items;
			this.grdCardProduct.DataBind();
			// TotalRecords must be set on the pager before CalculateTotalPages, which derives the
			// page count from it.
			pager.TotalRecords = this.currentPage.TotalRecords = table.TotalRecords;
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			currentPage.PageIndex = pager.PageIndex;
		}

		private void RecordBind(long itemId)
		{
			grdCardRecords.DataSource = UserControlPanel.GetCardRecords(itemId);
			grdCardRecords.DataBind();
		}

	}
}
