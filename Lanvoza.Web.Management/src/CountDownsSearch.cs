/*
 * Search panel for the countdown list. The Item property turns the keyword box and page-size list
 * into a new GroupBuyQuery. Clicking the search button raises ReSearch, and the list page handles
 * it by resetting paging and reading Item again.
 */
using System;
using System.Runtime.CompilerServices;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Text.RegularExpressions;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class CountDownsSearch : AdminTemplatedWebControl
    {
        public delegate void ReSearchEventHandler(object sender, EventArgs e);
        private CountDownsSearch.ReSearchEventHandler reSearchHandler;
        private TextBox txtSearchText;
        private PageSizeDropDownList dropPageSize;
        private IButton btnSearchButton;
        private GiftStatusRadioButtonList radlIsGetForManage;

        /// <summary>
        /// The accessors are marked Synchronized, so subscribing and unsubscribing take a lock on
        /// this instance.
        /// </summary>
        public event CountDownsSearch.ReSearchEventHandler ReSearch
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                reSearchHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                reSearchHandler -= value;
            }
        }

        /// <summary>
        /// Subscribers are called only when at least one exists, which keeps a click with no
        /// listener from failing.
        /// </summary>
        public void OnReSearch(object sender, EventArgs e)
        {
            if (reSearchHandler != null)
            {
                reSearchHandler(sender, e);
            }
        }

        public CountDownsSearch()
        {
        }

        protected override void AttachChildControls()
        {
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            this.txtSearchText = (System.Web.UI.WebControls.TextBox)this.FindControl("txtSearchText");
            this.radlIsGetForManage = (GiftStatusRadioButtonList)this.FindControl("radlIsGetForManage");
            this.btnSearchButton = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnSearchButton"));
            this.btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);
        }

        /// <summary>
        /// The controls may not be found yet, so each is checked for null. Without a page-size
        /// list, the page size is whatever GroupBuyQuery starts with.
        /// </summary>
        public GroupBuyQuery Item
        {
            get
            {
                GroupBuyQuery query = new GroupBuyQuery();
                string keywords = string.Empty;
                string replacement = "$";
                if ((this.txtSearchText != null) && (this.txtSearchText.Text.Trim().Length > 0))
                {
                    // Runs of whitespace become "$", and single quotes are then removed: "red
                    // tea's cup" becomes "red$teas$cup".
                    keywords = Regex.Replace(this.txtSearchText.Text.Trim(), @"\s+", replacement);
                    keywords = keywords.Replace("'", "");
                }
                query.Keywords = keywords;
                if (this.dropPageSize != null)
                {
                    query.Page.PageSize = this.dropPageSize.SelectedValue;
                }
                return query;
            }
        }

        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            this.OnReSearch(sender, e);
        }
    }
}
