/*
 * Turns a bound attribute value into a search-result link. Render builds the link only when Text
 * is non-empty and categoryId is positive. If an AttributeId is set, the earlier id:value pairs
 * from valueStr are kept, this attribute's pair is appended, and the price and ProductSearchType
 * query fragments are added. Without an AttributeId, the attribute slot gets only the encoded text
 * plus the price fragment. In every other case Text is written out unchanged.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// 属性值
    /// </summary>
    public class Private_SearchExpand_Value : Literal
    {
        private int? CategoryId
        {
            get
            {
                if (this.Page.Request.QueryString["categoryId"] != null)
                {
                    int categoryId = Globals.SafeInt(this.Page.Request.QueryString["categoryId"], 0);
                    // Zero and negative ids count as absent; for example, categoryId=0 or
                    // categoryId=-5 gives null, and then no link is built.
                    return categoryId > 0 ? (int?)categoryId : null;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 获取或设置属性ID
        /// </summary>
        public object AttributeId
        {
            get
            {
                return 
                  (null == this.ViewState["AttributeId"])
                    ? null
                    : this.ViewState["AttributeId"];
            }
            set
            {
                // DBNull is stored as null, so a missing attribute reads back as null.
                if (null == value || value == DBNull.Value)
                { this.ViewState["AttributeId"] = null; return; }
                this.ViewState["AttributeId"] = value;
            }
        }

        /// <summary>
        /// 属性查询
        /// </summary>
        private string Attributestr
        {
            // Null when valueStr is absent; otherwise the value is HTML-encoded, so the pairs that
            // Render splits may contain HTML entities.
            get
            {
                if (this.Page.Request.QueryString["valueStr"] != null)
                {
                    return Globals.HtmlEncode(this.Page.Request.QueryString["valueStr"].ToString());
                }
                else
                {
                    return null;
                }
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Decoded here and URL-encoded again in parms[0], so the keywords go into the link
            // encoded once.
            string currentkeywords = this.Page.Server.UrlDecode(this.Page.Request.QueryString["keywords"]);

            if (!string.IsNullOrEmpty(this.Text) && this.CategoryId.HasValue && this.AttributeId != null && this.AttributeId != DBNull.Value)
            {
                string keptPairs = string.Empty;

                if (!string.IsNullOrEmpty(this.Attributestr))
                {
                    string[] pairs = this.Attributestr.Split('|');

                    // The loop stops before the last element. For "3:Red|5:Large|" the split is
                    // ["3:Red","5:Large",""], so both pairs are kept. Without a trailing '|' the
                    // final pair is dropped, and a string with no '|' keeps nothing.
                    if (pairs.Length > 1)
                    {
                        for (int i = 0; i < pairs.Length - 1; i++)
                        {
                            int attributeId = 0;

                            // A segment is kept only if the text before its first ':' parses as an
                            // int; for example, "3: Red" becomes "3:Red|". A pair for the same
                            // attribute as AttributeId is kept as well.
                            if (pairs[i].IndexOf(":") != -1 && int.TryParse(pairs[i].Substring(0, pairs[i].IndexOf(":")), out attributeId))
                            {
                                keptPairs = keptPairs + pairs[i].Substring(0, pairs[i].IndexOf(":")) + ":" + this.Page.Server.UrlEncode(pairs[i].Substring(pairs[i].IndexOf(":") + 1).Trim()) + "|";
                            }
                        }
                    }
                }

                string format = "<a href='{0}'>{1}</a>";

                SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
                string urlName = "SearchResultAttribute";
                // In order, the arguments for the SearchResultAttribute URL pattern are the
                // encoded keywords, the category id and the attribute string. For example, kept
                // "3:Red|" with AttributeId 7 and Text "Cotton" gives "3:Red|7:Cotton|".
                object[] parms = new object[3];
                parms[0] = this.Page.Server.UrlEncode(currentkeywords);
                parms[1] = this.CategoryId.Value;
                parms[2] = keptPairs + this.AttributeId.ToString() + ":" + this.Page.Server.UrlEncode(this.Text) + "|";

                // The price and ProductSearchType fragments are appended after FormatUrl, and then
                // the whole URL is attribute-encoded. Text is HTML-decoded before being
                // HTML-encoded so entities already in the bound value are not encoded twice.
                this.Text = string.Format(format
                    , HttpUtility.HtmlAttributeEncode(urlData.FormatUrl(urlName, parms) + this.ProductPrice + this.ProductSearchType)
                    , HttpUtility.HtmlEncode(Globals.HtmlDecode(this.Text)));
            }
            else if (!string.IsNullOrEmpty(this.Text))
            {
                // Without an attribute id, the third argument is just the encoded text, with no id
                // or trailing '|', and ProductSearchType is left off.
                if (this.CategoryId.HasValue && (this.AttributeId == null || this.AttributeId == DBNull.Value))
                {
                    string format = "<a href='{0}'>{1}</a>";

                    SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
                    string urlName = "SearchResultAttribute";
                    object[] parms = new object[3];
                    parms[0] = this.Page.Server.UrlEncode(currentkeywords);
                    parms[1] = this.CategoryId.Value;
                    parms[2] = this.Page.Server.UrlEncode(this.Text);

                    this.Text = string.Format(format
                        , HttpUtility.HtmlAttributeEncode(urlData.FormatUrl(urlName, parms) + this.ProductPrice)
                        , HttpUtility.HtmlEncode(Globals.HtmlDecode(this.Text))); 
                }
            }
            // Render overwrites Text with the link markup, so what the base Literal writes is the
            // anchor, not the bound value.
            base.Render(writer);
        }

        /// <summary>
        /// 商品价格
        /// </summary>
        private string ProductPrice
        {
            get
            {
                decimal? minPrice = null;
                decimal? maxPrice = null;
                string price = string.Empty;

                if (this.Page.Request.QueryString["minprice"] != null)
                {
                    minPrice = Globals.SafeDecimal(this.Page.Request.QueryString["minprice"], 0);
                }
                if (this.Page.Request.QueryString["maxprice"] != null)
                {
                    maxPrice = Globals.SafeDecimal(this.Page.Request.QueryString["maxprice"], 0);
                }
                if (!minPrice.HasValue && minPrice.HasValue)
                {
                    return string.Empty;
                }
                // Each bound present in the query string becomes an "&name=value" fragment
                // formatted with the invariant culture. For example, parsed bounds of 10 and 99.5
                // give "&minPrice=10&maxprice=99.5", with the minimum written under the key
                // minPrice.
                if (minPrice.HasValue)
                {
                    price = "&" + string.Format(System.Globalization.CultureInfo.InvariantCulture, "minPrice={0}", minPrice.Value);
                }
                if (maxPrice.HasValue)
                {
                    price = price + "&" + string.Format(System.Globalization.CultureInfo.InvariantCulture, "maxprice={0}", maxPrice.Value);
                }

                return price;
            }
        }

        private string ProductSearchType
        {
            get
            {
                // Yields "&ProductSearchType=" followed by the URL-encoded parameter only when
                // that parameter is non-empty.
                if (this.Page.Request.QueryString["ProductSearchType"] != null && !string.IsNullOrEmpty(this.Page.Request.QueryString["ProductSearchType"]))
                {
                    return "&ProductSearchType=" + this.Page.Server.UrlEncode(this.Page.Request.QueryString["ProductSearchType"].ToString());
                }
                else
                {
                    return string.Empty;
                }
            }
        }
    }
}
