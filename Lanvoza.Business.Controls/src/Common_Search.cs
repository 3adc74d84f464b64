/*
 * A search box whose button redirects to the site's "SearchResult" URL with the keywords and
 * category as query parameters. A non-empty keyword is also recorded as a hot keyword. The skin
 * supplies the category drop-down (optional), the keyword box and the button.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class Common_Search : Lanvoza.Web.Controls.TemplatedWebControl
    {
        DropDownList dropProductCategories;
        private Private_Search_Keywords txtKeyWords;
        private Lanvoza.Web.Controls.IButton ibtnSearch;
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_Search/Skin-Common_Search.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dropProductCategories = (DropDownList)this.FindControl("drop_Private_Search_Class");
            txtKeyWords = (Private_Search_Keywords)this.FindControl("txt_Private_Search_Keywords");
            // ButtonManager wraps whatever button control the skin provides, so the Click hookup
            // below works for any button type the skin uses.
            ibtnSearch = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btn_Private_Search_Button"));
            if (dropProductCategories != null)
            {
                // DataBind is called on every request, so the drop-down reloads its items from its
                // own data source each time.
                dropProductCategories.DataBind();//绑定下拉框数据
            }
            // The handler is attached without a null check, so the skin must contain
            // btn_Private_Search_Button.
            this.ibtnSearch.Click += new EventHandler(ibtnSearch_Click);
        }

        void ibtnSearch_Click(object sender, EventArgs e)
        {
            StringBuilder url = new StringBuilder();
            string topkey = string.Empty;
            string topclass = string.Empty;
            url.Append(Globals.GetSiteUrls().UrlData.FormatUrl("SearchResult"));
            // The keyword is trimmed, and only a non-empty keyword is passed to AddHotkeywords.
            if (!string.IsNullOrEmpty(this.txtKeyWords.Text.Trim()))
            {
                topkey = this.txtKeyWords.Text.Trim();
                Lanvoza.Common.ProductCatalog.AddHotkeywords(topkey);
            }
            if (dropProductCategories != null && !string.IsNullOrEmpty(dropProductCategories.SelectedValue))
            {
                topclass = dropProductCategories.SelectedValue;
            }
            // Both values are URL-encoded, and empty ones still produce the keys; the keyword "red
            // shoe" with category "12" gives "?keywords=red+shoe&categoryId=12".
            url.AppendFormat("?keywords={0}&categoryId={1}", HttpUtility.UrlEncode(topkey), HttpUtility.UrlEncode(topclass));
            // Response.Redirect with a URL alone ends the current response, so nothing after it
            // runs.
            HttpContext.Current.Response.Redirect(url.ToString());
        }
    }
}
