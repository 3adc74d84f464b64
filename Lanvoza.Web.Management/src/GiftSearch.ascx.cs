/*
 * Gathers gift search criteria from the template's child controls and hands them to the hosting
 * page as a GiftQuery through the Item property. Clicking the search button raises the ReSearch
 * event, and subscribers then read Item to run the query. AttachChildControls must run before Item
 * is read so the control fields are bound. Item skips any text box, radio list or drop-down that
 * the template does not contain.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class GiftSearch : AdminTemplatedWebControl
    {
        /// <summary>
        /// Signature of the ReSearch event, matching the standard EventHandler shape.
        /// </summary>
        public delegate void ReSearchEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised when the search button is clicked; subscribers are expected to read Item and
        /// rebind their results.
        /// </summary>
        public event GiftSearch.ReSearchEventHandler ReSearch;
        /// <summary>
        /// Forwards the original sender and arguments, and does nothing when no handler is
        /// attached.
        /// </summary>
        public void OnReSearch(object sender, EventArgs e)
        {
            if (this.ReSearch != null)
            {
                ReSearch(sender, e);
            }
        }

        private TextBox txtSearchText;
        private TextBox txtSKU;
        private PageSizeDropDownList dropPageSize;
        private IButton btnSearchButton;
        private GiftStatusRadioButtonList radlIsGetForManage;

        protected override void AttachChildControls()
        {
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            this.txtSearchText = (TextBox)this.FindControl("txtSearchText");
            this.txtSKU = (TextBox)this.FindControl("txtSKU");
            radlIsGetForManage = (GiftStatusRadioButtonList)this.FindControl("radlIsGetForManage");
            // The search button is wrapped through ButtonManager.Create, so the template may
            // supply any control that it can wrap.
            btnSearchButton = ButtonManager.Create(FindControl("btnSearchButton"));
            // Wiring the click here is how a search request reaches ReSearch subscribers.
            btnSearchButton.Click += btnSearchButton_Click;
        }


        /// <summary>
        /// 获得当前搜索条件的一个Entity
        /// </summary>
        public GiftQuery Item
        {
            get
            {
                GiftQuery giftQuery = new GiftQuery();
                string[] words = null;
                // Whitespace runs are first collapsed into this separator and then split on it.
                string splitString = "$";
                IList<string> keywords = new List<string>();
                if (this.txtSearchText != null && this.txtSearchText.Text.Trim().Length > 0)
                {
                    // Example: "red  gift   box" becomes "red$gift$box" and splits into three
                    // words. A "$" typed by the user also acts as a separator.
                    words = Regex.Replace(this.txtSearchText.Text.Trim(), "\\s+", splitString).Split(splitString.ToCharArray());
                    for (int i = 0; i < words.Length; i++)
                    {
                        string word = words[i];
                        // Adjacent separators, such as "a$$b", produce empty entries, and those
                        // are dropped here.
                        if (!string.IsNullOrEmpty(word))
                        {
                            keywords.Add(word);
                        }
                    }
                }
                // Keywords is always assigned, as an empty list when the search box is blank or
                // absent.
                giftQuery.Keywords = keywords;

                if (radlIsGetForManage != null)
                {
                    giftQuery.GetForManage = radlIsGetForManage.SelectedValue;
                }

                if (this.txtSKU != null)
                {
                    giftQuery.SKU = this.txtSKU.Text.Trim();
                }
                if (dropPageSize!=null)
                {
                    // When the drop-down is missing, PageSize keeps whatever default
                    // GiftQuery.Page already holds.
                    giftQuery.Page.PageSize = this.dropPageSize.SelectedValue;
                }
                return giftQuery;
            }
        }

        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            OnReSearch(sender, e);
        }

    }
}
