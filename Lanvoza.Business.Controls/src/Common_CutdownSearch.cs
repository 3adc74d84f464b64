/*
 * Builds a product search query from a skinned template of keyword, price-range and product-type
 * inputs. AttachChildControls finds the child controls by their fixed IDs, pre-fills them from the
 * query string on first load, fills the four-item type checklist and hooks the two buttons. Their
 * clicks are re-raised as the ReSearch and ReSet events. A page handling those events reads Item
 * for a ProductBrowseQuery or KeyWords for the encoded text, or calls reSetSearch to clear the
 * inputs. The type selection travels as a '|'-terminated list such as 'Hotsale|Latest|', which
 * Item writes and AttachChildControls reads back.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Lanvoza.Business.Controls
{
	public class Common_CutdownSearch : TemplatedWebControl
	{
		public const string TagID = "search_Common_CutdownSearch";
		private IButton btnSearch;
		private IButton btnReSet;
		/// <summary>
		/// The three text boxes are null when the skin lacks them. Item and KeyWords check for
		/// that, but reSetSearch does not.
		/// </summary>
		private Private_CutdownSearch_Keywords txtKeywords;
		private Private_CutdownSearch_Price1 txtStartPrice;
		private Private_CutdownSearch_Price2 txtEndPrice;
		private CheckBoxList ckbListproductSearchType;

		public Common_CutdownSearch()
		{
			base.ID = TagID;
		}

		/// <summary>
		/// Assignments are ignored, so the control always keeps TagID.
		/// </summary>
		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{
				// nothing
			}
		}

		public delegate void ReSearchEventHandler(object sender, System.EventArgs e);
		public delegate void ResetEventHandler(object sender, System.EventArgs e);

		/// <summary>
		/// Raised by the search button's click through OnReSearch. Without subscribers the click
		/// has no effect.
		/// </summary>
		public event ReSearchEventHandler ReSearch;
		public event ResetEventHandler ReSet;

		protected override void OnInit(System.EventArgs e)
		{
			// With no SkinName the built-in skin path is used. Either way the skin file is chosen
			// before base.OnInit runs.
			if (SkinName == null)
			{
				ExternalSkinFileName = "Tags/Common_CutdownSearch/Skin-Common_CutdownSearch.ascx";
			}
			else
			{
				ExternalSkinFileName = SkinName;
			}

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			// These IDs match the TagID constants of the Private_CutdownSearch_* controls, which
			// cannot be renamed because their ID setters ignore assignments.
			this.btnSearch = ButtonManager.Create(this.FindControl("btn_Private_CutdownSearch_Button"));
			this.btnReSet = ButtonManager.Create(this.FindControl("btn_Private_CutdownSearch_ResetButton"));
			txtKeywords = (Private_CutdownSearch_Keywords)this.FindControl("txt_Private_CutdownSearch_Keywords");
			txtStartPrice = (Private_CutdownSearch_Price1)this.FindControl("txt_Private_CutdownSearch_Price1");
			txtEndPrice = (Private_CutdownSearch_Price2)this.FindControl("txt_Private_CutdownSearch_Price2");
			ckbListproductSearchType =(CheckBoxList)FindControl("ckbListproductSearchType");
			// Query string values are copied in only on the first load, so on a postback the
			// user's edits are not overwritten.
			if (!Page.IsPostBack)
			{
				// Keywords must be non-blank after trimming but are copied untrimmed. The price
				// values are copied even when empty.
				if (Page.Request.QueryString["keywords"] != null && Page.Request.QueryString["keywords"].ToString().Trim().Length > 0 && txtKeywords != null)
				{
					txtKeywords.Text = Page.Request.QueryString["keywords"].ToString();
				}
				if (Page.Request.QueryString["minprice"] != null && txtStartPrice != null)
				{
					txtStartPrice.Text = Page.Request.QueryString["minprice"].ToString();
				}
				if (Page.Request.QueryString["maxprice"] != null && txtEndPrice != null)
				{
					txtEndPrice.Text = Page.Request.QueryString["maxprice"].ToString();
				}
			}

			this.ckbListproductSearchType.RepeatDirection = RepeatDirection.Horizontal;
			this.ckbListproductSearchType.AutoPostBack = false;
			// The list is cleared and refilled on every call in this order, so indexes 0 to 3
			// always map to Hotsale, SpecialOffer, Recommended and Latest, the order Item relies
			// on.
			this.ckbListproductSearchType.Items.Clear();
			this.ckbListproductSearchType.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Search_Hot"), ProductSearchType.Hotsale.ToString()));
			this.ckbListproductSearchType.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Search_special"), ProductSearchType.SpecialOffer.ToString()));
			this.ckbListproductSearchType.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Search_recommend"), ProductSearchType.Recommended.ToString()));
			this.ckbListproductSearchType.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Search_New"), ProductSearchType.Latest.ToString()));
			if (Page.Request.QueryString["ProductSearchType"] != null && ckbListproductSearchType != null)
			{
				if (!string.IsNullOrEmpty(Page.Request.QueryString["ProductSearchType"]))
				{
					string[] ProductSearchTypeArray = null;
					string m_ProductSearchType = Page.Request.QueryString["ProductSearchType"];
					// Example: 'Hotsale|Latest|' splits into 'Hotsale', 'Latest' and an empty
					// tail.
					ProductSearchTypeArray = m_ProductSearchType.Split('|');
					if (ProductSearchTypeArray.Length > 1)
					{
						// The loop stops before the last element, which in a value ending in '|'
						// is that empty tail. A single name with no trailing '|', such as
						// 'Hotsale', selects nothing, because the length check above fails.
						for (int i = 0; i < ProductSearchTypeArray.Length - 1; i++)
						{
							string strProductSearchType = ProductSearchTypeArray[i].Trim();
							if (!string.IsNullOrEmpty(strProductSearchType))
							{
								// Each trimmed name is compared with the enum's ToString text.
								// Unknown names are skipped, and duplicates just reselect the same
								// item.
								if (strProductSearchType == ProductSearchType.Hotsale.ToString()) { ckbListproductSearchType.Items[0].Selected = true; } 	
								if (strProductSearchType == ProductSearchType.SpecialOffer.ToString()) { ckbListproductSearchType.Items[1].Selected = true; } 
								if (strProductSearchType == ProductSearchType.Recommended.ToString()) {	ckbListproductSearchType.Items[2].Selected = true; }	
								if (strProductSearchType == ProductSearchType.Latest.ToString()) { ckbListproductSearchType.Items[3].Selected = true; } 	
							}
						}
					}
				}
			}

			//产品搜索
			btnSearch.Click += new System.EventHandler(btnSearch_Click);
			// The reset click, like the search click above, is only forwarded to an event.
			// Clearing the inputs is left to subscribers, who can call reSetSearch.
			btnReSet.Click += new System.EventHandler(btnReSet_Click);
		}

		/// <summary>
		/// Public, so callers can raise ReSearch directly. From a click, the sender passed on is
		/// the clicked button, not this control.
		/// </summary>
		public void OnReSearch(object sender, System.EventArgs e){
			if (ReSearch != null) { ReSearch(sender, e); }
		}

		public void OnReSet(object sender, System.EventArgs e){
			if (ReSet != null) { ReSet(sender, e); }
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			OnReSearch(sender, e);
		}

		private void btnReSet_Click(object sender, System.EventArgs e)
		{
            OnReSet(sender,e);
		}

		public string KeyWords
		{
			get 
			{
				// Blank input yields an empty string. Otherwise the untrimmed text is returned
				// after passing through Globals.HtmlEncode.
				if (txtKeywords != null && txtKeywords.Text.Trim().Length > 0)
				{
                    return Globals.HtmlEncode(txtKeywords.Text);
				}
				return string.Empty;
			}
		}
		/// <summary>
		/// Built fresh on each read from the current input values; nothing is cached.
		/// </summary>
		public ProductBrowseQuery Item
		{
			get
			{
				ProductBrowseQuery query = new ProductBrowseQuery();
				string[] arrayKeywords = null;
				string split = "$";
				IList<string> lstKeywords = new List<string>();

                // Whitespace runs become '$' and the text is split on '$', so '  red   shoes '
                // gives 'red' and 'shoes'. A '$' typed by the user also splits, and empty pieces,
                // as from 'a$$b', are dropped.
                if (txtKeywords != null && txtKeywords.Text.Trim().Length > 0)
                {
                    //Keywords 搜索关键字
					arrayKeywords = Regex.Replace(txtKeywords.Text.Trim(), @"\s+", split).Split(split.ToCharArray());

					foreach (string strKeyword in arrayKeywords)
					{
						if (!string.IsNullOrEmpty(strKeyword))
						{
							lstKeywords.Add(strKeyword);
						}
					}
                                            
                }
                // Keywords is always set, to an empty list when there are no keywords.
                query.Keywords = lstKeywords;

                // When the box is missing, MinSalePrice is not assigned here. A blank box sets it
                // to null.
                if (txtStartPrice != null)
                {
                    //最低售价区间
                    if (!string.IsNullOrEmpty(txtStartPrice.Text.Trim()))
                    {
                        // Parsing uses the current culture, and non-numeric text is
                        // ignored.
                        decimal minSalePrice;
                        // Example: '50' gives 50, while 'abc' gives null, the same as a blank box.
                        query.MinSalePrice = decimal.TryParse(txtStartPrice.Text.Trim(), out minSalePrice) ? (decimal?)minSalePrice : null;
                    }
                    else
                    {
                        query.MinSalePrice = null;
                    }
                }

                // Same handling as the minimum price, applied to MaxSalePrice.
                if (txtEndPrice != null)
                {
                    //最高售价区间
                    if (!string.IsNullOrEmpty(txtEndPrice.Text.Trim()))
                    {
                        // Parsing uses the current culture, and non-numeric text is
                        // ignored.
                        decimal maxSalePrice;
                        query.MaxSalePrice = decimal.TryParse(txtEndPrice.Text.Trim(), out maxSalePrice) ? (decimal?)maxSalePrice : null;
                    }
                    else
                    {
                        query.MaxSalePrice = null;
                    }
                }


				// Each checked item appends its name plus '|'. Checking the first and fourth gives
				// 'Hotsale|Latest|', and none gives an empty string. The literals must equal the
				// ProductSearchType names for AttachChildControls to read them back.
				string searchTypes = string.Empty;
				if (ckbListproductSearchType != null)
				{
					if (ckbListproductSearchType.Items[0].Selected) { searchTypes += "Hotsale" +"|" ; }
					if (ckbListproductSearchType.Items[1].Selected) { searchTypes += "SpecialOffer" +"|" ; }
					if (ckbListproductSearchType.Items[2].Selected) { searchTypes += "Recommended" +"|" ;	}
					if (ckbListproductSearchType.Items[3].Selected) { searchTypes += "Latest" +"|" ;	}
				}
				query.ProductSearchType = searchTypes;

				return query;
			}
		}

		/// <summary>
		/// Clears the keywords, both price boxes and all checklist selections. It needs every field
		/// set by AttachChildControls, and a missing one throws NullReferenceException.
		/// </summary>
		public void reSetSearch()
		{
			this.txtKeywords.Text = string.Empty;
			this.txtStartPrice.Text =string.Empty;
			this.txtEndPrice.Text = string.Empty;
			this.ckbListproductSearchType.SelectedIndex = -1;
		}
	}

}
