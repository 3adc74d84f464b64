/*
 * "More" link to the search results page, optionally narrowed to one product list by the Type
 * property; the label falls back to a SearchResult resource string only when no Text was set.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	public class Common_Link_DefaultGoodMore : HyperLink
	{
        private int type;
		protected override void Render(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(base.ImageUrl))
			{
				if (base.ImageUrl.StartsWith("~"))
				{
					base.ImageUrl = ResolveUrl(base.ImageUrl);
				}
				else if (base.ImageUrl.StartsWith("/"))
				{
					base.ImageUrl = Globals.GetSkinPath() + base.ImageUrl;
				}
				else
				{
					base.ImageUrl = Globals.GetSkinPath() + "/" + base.ImageUrl;
				}
			}
			if (string.IsNullOrEmpty(this.Text))
				this.Text = (string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Label_DefaultGoodMore");

			// Type values 1 to 4 map to Recommended, SpecialOffer, Hotsale and Latest; any other
			// value, including the default 0, appends nothing. For Type 3 the URL ends with
			// "&ProductSearchType=Hotsale|".
			string _searchtype = string.Empty;
			if(Type==1)
			{
                _searchtype = "&" + string.Format("ProductSearchType={0}", "Recommended|");
			}
			if (Type == 2)
			{
                _searchtype = "&" + string.Format("ProductSearchType={0}", "SpecialOffer|");
			}
			if (Type == 3)
			{
                _searchtype = "&" + string.Format("ProductSearchType={0}", "Hotsale|");
			}
			if (Type == 4)
			{
                _searchtype = "&" + string.Format("ProductSearchType={0}", "Latest|");
			}
    
			this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultParamet", string.Empty, null) + _searchtype;
			base.Render(writer);

		}

		/// <summary>
		/// Set from markup and read only during Render.
		/// </summary>
		public int Type {
            get { return type; }
            set { type = value; }
        }
	}
}
