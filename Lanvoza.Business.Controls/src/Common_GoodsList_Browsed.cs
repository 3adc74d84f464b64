/*
 * Shows products the visitor has recently browsed, using a list read from a cookie, in a repeater
 * loaded from an external skin. On the first request, AttachChildControls wires up the delete
 * button and calls BindList. BindList walks the cookie list from its end, looks up each product,
 * leaves out the one named by the productId query value, and stops once MaxNum items are
 * collected. The delete button expires the cookie and reloads the same URL, so the next request
 * binds an empty history.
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
using System.IO;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
	public class Common_GoodsList_Browsed : TemplatedWebControl
	{
		public const string TagID = "rpt_Common_GoodsList_Browsed";

		private CustomRepeater rptListItems;
		private IButton btnDeleteListItems;
		private HtmlTableRow tblrbtn;

		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{
			}
		}

		/// <summary>
		/// The defaults are three columns per row and at most six products.
		/// </summary>
		public Common_GoodsList_Browsed()
		{
			repeatRows = 3;
			maxNum = 6;
			base.ID = TagID;
		}

		private RepeatDirection repeatDirection;

		public RepeatDirection RepeatDirection
		{
			get { return repeatDirection; }
			set { repeatDirection = value; }
		}

		private int repeatRows;

		public int RepeatRows
		{
			get { return repeatRows; }
			set { repeatRows = value; }
		}

        private int maxNum;

		public int MaxNum
		{
			get { return maxNum; }
			set { maxNum = value; }
		}

		protected override void OnInit(EventArgs e)
		{
			if (null == this.SkinName)
			{
				this.ExternalSkinFileName = "Tags/Common_GoodsList/Skin-Common_GoodsList_Browsed.ascx";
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
			// ButtonManager.Create receives whatever the skin holds under this ID. The click
			// handler is attached only when Create returns a non-null button.
			btnDeleteListItems = ButtonManager.Create(FindControl("btnDeleteListItems"));
			tblrbtn = (System.Web.UI.HtmlControls.HtmlTableRow)FindControl("tblrbtn");;

			if (btnDeleteListItems != null)
				btnDeleteListItems.Click += new EventHandler(btnDeleteListItems_Click);

			
			// Binding only on the first request leaves the repeater's items on postbacks to the
			// state the page restores.
			if (!Page.IsPostBack)
			{
				BindList();
			}
			
		}

		private void BindList()
		{
			ArrayList list = ProductBrowseRecordsCookie.LoadFromCookie();
			IList<ProductBrowseItem> proitemlist = new List<ProductBrowseItem>();
			if (list.Count > 0)
			{
				// The loop walks backward from the last cookie entry, so later entries come first.
				// For example, entries [5, 8, 12] with productId=12 and MaxNum 6 give 8 and then
				// 5, because 12 is skipped.
				for (int i = list.Count - 1; i >= 0 && proitemlist.Count < this.MaxNum; i--)
				{
					ProductBrowseItem browsedProduct = BrowseWizard.GetProductDetails(Globals.SafeInt(list[i].ToString(), 0));

					if (Page.Request.QueryString["productId"] != null)
					{
						// When a productId is in the query string, only the product currently
						// shown is excluded. The ProductId > 0 test applies only in the branch
						// without a productId.
						if (browsedProduct != null && browsedProduct.ProductId != Globals.SafeInt(Page.Request.QueryString["productId"], 0))
						{
							proitemlist.Add(browsedProduct);
						}
					}
					
					else if (Page.Request.QueryString["productId"] == null)
					{
						if (browsedProduct != null && browsedProduct.ProductId > 0)
						{
							proitemlist.Add(browsedProduct);
						}
					}
				}
				

				rptListItems.DataSource = proitemlist;
				rptListItems.RepeatDirection = this.RepeatDirection;
				// The column count is taken from RepeatRows.
				rptListItems.RepeatColumns = this.RepeatRows;
				rptListItems.DataBind();
			}

			// The row holding the delete button is shown only when at least one product was
			// collected. When the cookie list is empty, the row is hidden.
			if (proitemlist.Count  > 0 && tblrbtn !=null)
			{
				tblrbtn.Visible = true;
			}
			else if (tblrbtn != null)
				tblrbtn.Visible = false;
		}

		private void btnDeleteListItems_Click(object sender, EventArgs e)
		{
			// Setting Expires one hour in the past and adding the cookie to the response makes the
			// browser discard it. The redirect then rebuilds the page without the history.
			HiContext.Current.Context.Request.Cookies["ProductBrowseItem"].Expires = DateTime.Now.AddHours(-1);
			HiContext.Current.Context.Response.Cookies.Add(HiContext.Current.Context.Request.Cookies["ProductBrowseItem"]);
			Page.Response.Redirect(HttpContext.Current.Request.RawUrl);
		}

	}
}
