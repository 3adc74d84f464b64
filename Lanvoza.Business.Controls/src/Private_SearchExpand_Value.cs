/*
 * Turns a Literal's text into a search link while rendering. Render reads the categoryId,
 * keywords, valueStr, price and ProductSearchType query values, together with the AttributeId kept
 * in ViewState. From these it builds a SearchResultAttribute URL and replaces Text with an anchor
 * around the HTML-decoded original text. When AttributeId is set, the already chosen attribute
 * pairs from valueStr are carried over and the current pair is appended. Without an AttributeId,
 * only the text itself is passed. With no text or no positive category id, the literal renders as
 * is.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Private_SearchExpand_Value : Literal
    {
        /// <summary>
        /// Null when categoryId is absent or SafeInt yields zero or less, which makes Render leave
        /// Text alone.
        /// </summary>
        private int? CategoryId
        {
            get
            {
                if (Page.Request.QueryString["categoryId"] != null)
                {
                    int num = Globals.SafeInt(Page.Request.QueryString["categoryId"], 0);
                    if (num > 0)
                    {
                        return num;
                    }
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// Stored in ViewState so it survives postbacks; DBNull from a data row is normalised to
        /// null.
        /// </summary>
        public object AttributeId
        {
            get
            {
                if (ViewState["AttributeId"] == null)
                {
                    return null;
                }
                return ViewState["AttributeId"];
            }
            set
            {
                if (value == null || value == System.DBNull.Value)
                {
                    ViewState["AttributeId"] = null;
                }
                else
                {
                    ViewState["AttributeId"] = value;
                }
            }
        }

        /// <summary>
        /// HTML-encoded valueStr, or null when that query value is absent.
        /// </summary>
        private string Attributestr
        {
            get
            {
                if (Page.Request.QueryString["valueStr"] != null)
                {
                    return Globals.HtmlEncode(Page.Request.QueryString["valueStr"].ToString());
                }
                return null;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            string keywords = Page.Request.QueryString["keywords"];
            if (!string.IsNullOrEmpty(Text) && CategoryId.HasValue && AttributeId != null && AttributeId != System.DBNull.Value)
            {
                string str2 = string.Empty;
                if (!string.IsNullOrEmpty(Attributestr))
                {
                    // Trace: valueStr "3:Red|5:Large|" splits into "3:Red", "5:Large" and an empty
                    // last piece. The loop stops before the last piece, giving "3:Red|5:Large|"
                    // with each value URL-encoded. Without a trailing bar, the final pair is
                    // dropped, and a single pair yields nothing.
                    string[] strArray = Attributestr.Split(new char[] { '|' });
                    if (strArray.Length > 1)
                    {
                        for (int i = 0; i < (strArray.Length - 1); i++)
                        {
                            int result = 0;
                            // Pieces without a colon or with a non-numeric prefix are skipped; a
                            // pair with the same id as AttributeId is kept, so that id can appear
                            // twice.
                            if ((strArray[i].IndexOf(":") != -1) && int.TryParse(strArray[i].Substring(0, strArray[i].IndexOf(":")), out result))
                            {
                                str2 = str2 + strArray[i].Substring(0, strArray[i].IndexOf(":")) + ":" + Globals.UrlEncode(strArray[i].Substring(strArray[i].IndexOf(":") + 1).Trim()) + "|";
                            }
                        }
                    }
                }
                // The price and search type parameters, each starting with &, are appended after
                // the formatted URL. The link text is HTML-decoded, while the URL uses the
                // URL-encoded raw Text.
                Text = string.Format("<a href='{0}'>{1}</a>", Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultAttribute", new object[] { Globals.UrlEncode(keywords), CategoryId.Value, str2 + AttributeId.ToString() + ":" + Globals.UrlEncode(Text) + "|" }) + ProductPrice + ProductSearchType, Globals.HtmlDecode(Text));
            }
            else if (!string.IsNullOrEmpty(Text) && CategoryId.HasValue && (AttributeId == null || AttributeId == System.DBNull.Value))
            {
                // Without an attribute id, the third URL argument is just the encoded text, and
                // ProductSearchType is not appended.
                Text = string.Format("<a href='{0}'>{1}</a>", Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultAttribute", new object[] { Globals.UrlEncode(keywords), CategoryId.Value, Globals.UrlEncode(Text) }) + ProductPrice, Globals.HtmlDecode(Text));
            }
            base.Render(writer);
        }

        private string ProductPrice
        {
            get
            {
                decimal? nullable = null;
                decimal? nullable2 = null;
                string str = string.Empty;
                if (Page.Request.QueryString["minprice"] != null)
                {
                    nullable = new decimal?(Globals.SafeDecimal(Page.Request.QueryString["minprice"], (decimal) 0M));
                }
                if (Page.Request.QueryString["maxprice"] != null)
                {
                    nullable2 = new decimal?(Globals.SafeDecimal(Page.Request.QueryString["maxprice"], (decimal) 0M));
                }
                if (!nullable.HasValue && nullable.HasValue)
                {
                    return string.Empty;
                }
                // Trace: minprice=10 and maxprice=50 give "&minPrice=10&maxprice=50", and only
                // maxprice=50 gives "&maxprice=50"; invariant culture keeps a dot as the decimal
                // separator.
                if (nullable.HasValue)
                {
                    str = "&" + string.Format(System.Globalization.CultureInfo.InvariantCulture, "minPrice={0}", nullable.Value);
                }
                if (nullable2.HasValue)
                {
                    str = str + "&" + string.Format(System.Globalization.CultureInfo.InvariantCulture, "maxprice={0}", nullable2.Value);
                }
                return str;
            }
        }

        /// <summary>
        /// Empty unless ProductSearchType is present and non-empty; the value is HTML-encoded
        /// before being appended.
        /// </summary>
        private string ProductSearchType
        {
            get
            {
                if (((Page.Request.QueryString["ProductSearchType"] != null) && !string.IsNullOrEmpty(Page.Request.QueryString["ProductSearchType"])))
                {
                    return "&ProductSearchType=" + Globals.HtmlEncode(Page.Request.QueryString["ProductSearchType"].ToString());
                }
                return string.Empty;
            }
        }
    }
}
