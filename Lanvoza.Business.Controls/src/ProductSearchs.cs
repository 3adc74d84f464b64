/*
 * Collects keywords, a category and a price range from the skin and turns them into a redirect to
 * the search-result page. AttachChildControls looks up the four inputs and wires the search button
 * on every request, so the click handler is attached when the postback is processed.
 * btnSearch_Click appends each supplied condition as a name=value pair, records the keywords as a
 * hot keyword, and then redirects. When no condition is given, it shows a message instead.
 */
using System;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System.Web.UI;
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;
using Lanvoza.Web.Validator;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
    public class ProductSearchs : Lanvoza.Web.Controls.TemplatedWebControl
	{
        #region Fileds

        private Common_AdvSearch_Keywords txtKeywords;
        private Common_AdvSearch_Class dropCategories;
        private Common_AdvSearch_Price1 txtMinPrice;
        private Common_AdvSearch_Price2 txtMaxPrice;
        private IButton btnSearch;

        #endregion
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-ProductSearch.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            txtKeywords = (Common_AdvSearch_Keywords)this.FindControl("txt_Common_AdvSearch_Keywords");
            dropCategories = (Common_AdvSearch_Class)this.FindControl("drop_Common_AdvSearch_Class");
            txtMinPrice = (Common_AdvSearch_Price1)this.FindControl("txt_Common_AdvSearch_Price1");
            txtMaxPrice = (Common_AdvSearch_Price2)this.FindControl("txt_Common_AdvSearch_Price2");
            // The found control is wrapped by ButtonManager.Create into an IButton, whose Click
            // event starts the search.
            this.btnSearch = ButtonManager.Create(this.FindControl("btn_Common_AdvSearch_Button"));
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
        }

        #region 事件
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The target is the SearchResult URL from the site URL map followed by "?"; the
            // conditions are appended after it.
            string target = Globals.GetSiteUrls().UrlData.FormatUrl("SearchResult") + "?";
            string queryString = string.Empty;

            if (!string.IsNullOrEmpty(this.txtKeywords.Text.Trim()))
            {
                // An "&" is added only when a condition is already present, so the first pair has
                // no separator; keyword "tea" with category 3 gives "keywords=tea&categoryId=3".
                if (!string.IsNullOrEmpty(queryString))
                    queryString += "&";

                // The trimmed keyword is HTML-encoded both in the query string and in the
                // hot-keyword record.
                queryString += "keywords=" + Globals.HtmlEncode(this.txtKeywords.Text.Trim());

                ProductCatalog.AddHotkeywords(Globals.HtmlEncode(this.txtKeywords.Text.Trim()));
            }

            // Any selected value that is not null counts as a category condition.
            if (this.dropCategories.SelectedValue != null)
            {
                if (!string.IsNullOrEmpty(queryString))
                    queryString += "&";

                queryString += "categoryId=" + this.dropCategories.SelectedValue;
            }

            if (!string.IsNullOrEmpty(this.txtMinPrice.Text.Trim()))
            {
                if (!string.IsNullOrEmpty(queryString))
                    queryString += "&";

                // Price text is converted through Globals.SafeDecimal with fallback 0 before it
                // goes into the query.
                queryString += "minPrice=" + Globals.SafeDecimal(this.txtMinPrice.Text.Trim(), 0);
            }

            if (!string.IsNullOrEmpty(this.txtMaxPrice.Text.Trim()))
            {
                if (!string.IsNullOrEmpty(queryString))
                    queryString += "&";

                queryString += "maxPrice=" + Globals.SafeDecimal(this.txtMaxPrice.Text.Trim(), 0);
            }

            // With no condition the message comes from the ProductSearchs global resource, and no
            // redirect happens.
            if (string.IsNullOrEmpty(queryString))
            {
                this.ShowMessage((string)System.Web.HttpContext.GetGlobalResourceObject("ProductSearchs", "IDS_ErrorMessage_ConditionRequired"), false);
                return;
            }

            // Response.Redirect with only a URL also ends the current response.
            System.Web.HttpContext.Current.Response.Redirect(target + queryString);
        }
        #endregion
	}
}
