/*
 * Builds a product search panel from a skin loaded on init. AttachChildControls finds the keyword,
 * price, SKU and subject-type inputs, fills them from the query string, and wires the search and
 * reset buttons to the ReSearch and ReSet events. A page handling those events reads KeyWords or
 * Item to get the current criteria, and it can call reSetSearch to clear every input. All of these
 * members depend on AttachChildControls having run first.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Commodities.Components;
using System.Web;

namespace Lanvoza.Web.Tags
{
	public class Common_CutdownSearch : AscxTemplatedWebControl
	{

		public const string TagID = "search_Common_CutdownSearch";

		public Common_CutdownSearch()
		{
			base.ID = TagID;
		}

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

		public delegate void ReSearchEventHandler(object sender, EventArgs e);

		public delegate void ResetEventHandler(object sender, EventArgs e);

		/// <summary>
		/// Raised through OnReSearch when the skin's search button is clicked; the button is passed
		/// on as the sender.
		/// </summary>
		public event ReSearchEventHandler ReSearch;

		/// <summary>
		/// Raised through OnReSet when the skin's reset button is clicked.
		/// </summary>
		public event ResetEventHandler ReSet;

		/// <summary>
		/// These child controls are located in the skin by AttachChildControls and stay null until
		/// it runs.
		/// </summary>
		ClientButton btnSearch;

		ClientButton btnReSet;

		Private_CutdownSearch_Keywords txtKeywords;

		Private_CutdownSearch_Price1 txtStartPrice;

		Private_CutdownSearch_Price2 txtEndPrice;

		CheckBoxList ckbListproductSearchType;

		Private_CutdownSearch_SKU txtSKU;

		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
				this.SkinName = "/ascx/tags/Common_CutdownSearch/Skin-Common_CutdownSearch.ascx";

			base.OnInit(e);
		}

		/// <summary>
		/// The skin must supply both buttons, the check box list, and the keyword and SKU boxes,
		/// because these are used without null checks; only the two price boxes are checked before
		/// use.
		/// </summary>
		protected override void AttachChildControls()
		{
			btnSearch = (ClientButton)this.FindControl("btn_Private_CutdownSearch_Button");
			btnReSet = (ClientButton)this.FindControl("btn_Private_CutdownSearch_ResetButton");
			txtKeywords = (Private_CutdownSearch_Keywords)this.FindControl("txt_Private_CutdownSearch_Keywords");
			txtStartPrice = (Private_CutdownSearch_Price1)this.FindControl("txt_Private_CutdownSearch_Price1");
			txtEndPrice = (Private_CutdownSearch_Price2)this.FindControl("txt_Private_CutdownSearch_Price2");
			ckbListproductSearchType = (CheckBoxList)this.FindControl("ckbListproductSearchType");
			txtSKU = (Private_CutdownSearch_SKU)this.FindControl("txt_Private_CutdownSearch_SKU");
			btnSearch.Click += new EventHandler(btnSearch_Click);
			btnReSet.Click += new EventHandler(btnReSet_Click);

			// Query-string values seed the boxes only on first load, so a postback keeps what the
			// user typed. Keywords and SKU are URL-decoded, while prices are copied as they are.
			if (!Page.IsPostBack)
			{
				//关键字
				if (!string.IsNullOrEmpty(this.Page.Request.QueryString["keywords"]))
				{
					txtKeywords.Text = this.Page.Server.UrlDecode(Page.Request.QueryString["keywords"]);
				}

				//价格
				if (this.Page.Request.QueryString["minprice"] != null && txtStartPrice != null)
				{
					txtStartPrice.Text = this.Page.Request.QueryString["minprice"].ToString();
				}

				if (this.Page.Request.QueryString["maxprice"] != null && txtEndPrice != null)
				{
					txtEndPrice.Text = this.Page.Request.QueryString["maxprice"].ToString();
				}

				if (this.Page.Request.QueryString["SKU"] != null)
				{
					txtSKU.Text = this.Page.Server.UrlDecode(Page.Request.QueryString["SKU"].ToString());
				}

			}

			// The four options are rebuilt on every request in the fixed order Hotsale,
			// SpecialOffer, Recommended, Latest. The selection code below and Item read them by
			// index 0 to 3, so this order and those indexes must change together.
			ckbListproductSearchType.RepeatDirection = RepeatDirection.Horizontal;
			ckbListproductSearchType.AutoPostBack = false;
			ckbListproductSearchType.Items.Clear();
			ckbListproductSearchType.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Search_Hot"), SubjectType.Hotsale.ToString()));
			ckbListproductSearchType.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Search_special"), SubjectType.SpecialOffer.ToString()));
			ckbListproductSearchType.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Search_recommend"), SubjectType.Recommended.ToString()));
			ckbListproductSearchType.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Search_New"), SubjectType.Latest.ToString()));
			//前台有可能选择的
			if (this.Page.Request.QueryString["SubjectType"] != null && ckbListproductSearchType != null && !string.IsNullOrEmpty(this.Page.Request.QueryString["SubjectType"]))
			{

				string searchType = this.Page.Request.QueryString["SubjectType"];
				// Entries are split on '|' and the loop stops before the last piece, which matches
				// the trailing bar that Item writes. For example, "Hotsale|Latest|" splits into
				// Hotsale, Latest and an empty piece, so items 0 and 3 get checked. Unknown names
				// match none of the four comparisons and are ignored.
				string[] searchTypeList = searchType.Split('|');
				if (searchTypeList.Length > 1)
				{
					for (int i = 0; i < searchTypeList.Length - 1; i++)
					{
						string index = searchTypeList[i].Trim();
						if (!string.IsNullOrEmpty(index))
						{
							if (index == SubjectType.Hotsale.ToString()) ckbListproductSearchType.Items[0].Selected = true;
							if (index == SubjectType.SpecialOffer.ToString()) ckbListproductSearchType.Items[1].Selected = true;
							if (index == SubjectType.Recommended.ToString()) ckbListproductSearchType.Items[2].Selected = true;
							if (index == SubjectType.Latest.ToString()) ckbListproductSearchType.Items[3].Selected = true;
						}

					}
				}
			}


		}

		/// <summary>
		/// Public so a page can raise the event itself; it does nothing when no handler is
		/// attached.
		/// </summary>
		public void OnReSearch(object sender, EventArgs e)
		{
			if (ReSearch != null)
				ReSearch(sender, e);
		}

		public void OnReSet(object sender, EventArgs e)
		{
			if (ReSet != null)
				ReSet(sender, e);
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			this.OnReSearch(sender, e);
		}

		private void btnReSet_Click(object sender, EventArgs e)
		{
			this.OnReSet(sender, e);
		}

		/// <summary>
		/// Returns the trimmed keyword text with single quotes removed, so " it's " becomes "its".
		/// It returns an empty string when the box is missing or blank.
		/// </summary>
		public string KeyWords
		{
			get
			{
				if (txtKeywords != null && txtKeywords.Text.Trim().Length > 0)
				{
					return txtKeywords.Text.Trim().Replace("'", "");
				}
				else
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Builds a new query on each read. A blank price becomes null; otherwise the text goes to
		/// Globals.SafeDecimal with 0 as its second argument. Each checked option adds its name
		/// followed by '|', so checking the first and fourth gives "Hotsale|Latest|" and checking
		/// none gives an empty string. SKU loses its quotes but, unlike the keywords, is not
		/// trimmed.
		/// </summary>
		public ProductBrowseQuery Item
		{
			get
			{
				ProductBrowseQuery Query = new ProductBrowseQuery();

				if (txtKeywords != null)
				{
					Query.Keywords = txtKeywords.Text.Trim().Replace("'", "");
				}

				if (txtStartPrice != null)
				{
					if (!string.IsNullOrEmpty(txtStartPrice.Text.Trim()))
					{
						Query.MinSalePrice = Globals.SafeDecimal(txtStartPrice.Text.Trim(), 0);
					}
					else
					{
						Query.MinSalePrice = null;
					}
				}
				if (txtEndPrice != null)
				{
					if (!string.IsNullOrEmpty(txtEndPrice.Text.Trim()))
					{
						Query.MaxSalePrice = Globals.SafeDecimal(txtEndPrice.Text.Trim(), 0);
					}
					else
					{
						Query.MaxSalePrice = null;
					}
				}

				string subjectTypes = string.Empty;
				if (ckbListproductSearchType != null)
				{
					if (ckbListproductSearchType.Items[0].Selected)
					{
						subjectTypes += "Hotsale|";
					}
					if (ckbListproductSearchType.Items[1].Selected)
					{
						subjectTypes += "SpecialOffer|";
					}
					if (ckbListproductSearchType.Items[2].Selected)
					{
						subjectTypes += "Recommended|";
					}
					if (ckbListproductSearchType.Items[3].Selected)
					{
						subjectTypes += "Latest|";
					}
				}

				Query.SubjectType = subjectTypes;

				if (txtSKU != null)
				{
					Query.SKU = txtSKU.Text.Replace("'", "");
				}
				return Query;
			}
		}

		/// <summary>
		/// Clears every input and, through SelectedIndex -1, unchecks all options. It does no null
		/// checks, so it must run after AttachChildControls.
		/// </summary>
		public void reSetSearch()
		{
			txtKeywords.Text = string.Empty;
			txtStartPrice.Text = string.Empty;
			txtEndPrice.Text = string.Empty;
			txtSKU.Text = string.Empty;
			ckbListproductSearchType.SelectedIndex = -1;
		}
	}
}
