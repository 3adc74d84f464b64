/*
 * Provides the search form for the gift list. Its button raises ReSearch, and the Item property
 * turns the form's current values into a GiftQuery each time it is read. The control runs no
 * search itself; a host such as Gifts handles ReSearch and reads Item to run the query.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class GiftSearch : AdminTemplatedWebControl
    {
        private TextBox txtSearchText;
        private TextBox txtSKU;
        private PageSizeDropDownList dropPageSize;
        private GiftTypeDropDownList dropGiftType;
        private IButton btnSearchButton;
        private GiftStatusRadioButtonList radlIsGetForManage;

        public event ReSearchEventHandler ReSearch;

        public GiftSearch()
        {
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-GiftSearch.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Only the search button is wired; the other fields are read on demand by Item.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.dropPageSize = (PageSizeDropDownList) this.FindControl("dropPageSize");
            this.txtSearchText = (TextBox) this.FindControl("txtSearchText");
            this.txtSKU = (TextBox) this.FindControl("txtSKU");
            this.dropGiftType = (GiftTypeDropDownList) this.FindControl("dropGiftType");
            this.radlIsGetForManage = (GiftStatusRadioButtonList) this.FindControl("radlIsGetForManage");
            this.btnSearchButton = ButtonManager.Create(this.FindControl("btnSearchButton"));
            this.btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);
        }

        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            this.OnReSearch(sender, e);
        }

        /// <summary>
        /// Raises ReSearch only when a handler is attached; being public, it can also be called
        /// from outside the control.
        /// </summary>
        public void OnReSearch(object sender, EventArgs e)
        {
            if (this.ReSearch != null)
            {
                this.ReSearch(sender, e);
            }
        }

        /// <summary>
        /// Builds a fresh query on each read; any field the skin leaves out is skipped by the null
        /// checks and keeps the query's own default.
        /// </summary>
        public GiftQuery Item
        {
            get
            {
                GiftQuery query = new GiftQuery();
                string[] strArray = null;
                string pattern = "$";
                IList<string> list = new List<string>();
                if ((this.txtSearchText != null) && (this.txtSearchText.Text.Trim().Length > 0))
                {
                    // Runs of whitespace become "$", then the text is split on "$", so a "$" typed
                    // by the user splits too; for example "  red  box$gift " gives red, box and
                    // gift.
                    strArray = Regex.Replace(this.txtSearchText.Text.Trim(), @"\s+", pattern).Split(pattern.ToCharArray());
                    foreach (string str2 in strArray)
                    {
                        // Skips empty pieces, such as the one produced when the text begins or
                        // ends with "$".
                        if (!string.IsNullOrEmpty(str2))
                        {
                            list.Add(str2);
                        }
                    }
                }
                // An empty or blank search box yields an empty list, never null.
                query.Keywords = list;
                if (this.radlIsGetForManage != null)
                {
                    query.GetForManage = this.radlIsGetForManage.SelectedValue;
                }
                if (this.txtSKU != null)
                {
                    query.SKU = this.txtSKU.Text.Trim();
                }
                if (this.dropGiftType != null)
                {
                    query.GiftType = this.dropGiftType.SelectedValue;
                }
                if (this.dropPageSize != null)
                {
                    // The page size comes from the dropdown; the host copies it into its pager.
                    query.Page.PageSize = this.dropPageSize.SelectedValue;
                }
                return query;
            }
        }

        public delegate void ReSearchEventHandler(object sender, EventArgs e);
    }
}
