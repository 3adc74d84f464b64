/*
 * Builds a product list for a templated skin. OnInit picks the skin file, and AttachChildControls
 * copies the layout properties onto the skin's rptListItems repeater on every request. On the
 * first request only, GetDataSource turns the sort, category, price and keyword properties into
 * one ProductBrowseQuery and binds the items BrowseWizard.GetProductExpandList returns. Properties
 * must be set before AttachChildControls runs to affect that query.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 拓展列表
    /// </summary>
    public class Common_ProductList_Expand : Lanvoza.Web.Controls.TemplatedWebControl
    {
        /// <summary>
        /// Product list filtered by category, price range and comma-separated keywords. Only the
        /// first page is fetched.
        /// </summary>
        RepeatDirection repeatDirection;
        /// <summary>
        /// Sorts by AddedDate, descending by default because Desc starts at 0.
        /// </summary>
        private string orderBy = "AddedDate";
        /// <summary>
        /// Backs RepeatColumns, so the repeater defaults to three columns.
        /// </summary>
        private int repeatRows = 3;
        /// <summary>
        /// Looked up by ID in the skin, which must contain a CustomRepeater named rptListItems,
        /// because AttachChildControls sets its layout without a null check.
        /// </summary>
        CustomRepeater rptListItems;
        public RepeatDirection RepeatDirection
        {
            get
            {
                return this.repeatDirection;
            }
            set
            {
                this.repeatDirection = value;
            }
        }
        public int RepeatColumns
        {
            get
            {
                return this.repeatRows;
            }
            set
            {
                this.repeatRows = value;
            }
        }
        public string OrderBy
        {
            get
            {
                return this.orderBy;
            }
            set
            {
                this.orderBy = value;
            }
        }
        int desc;
        public int Desc
        {
            get
            {
                return this.desc;
            }
            set
            {
                this.desc = value;
            }
        }
        string classId;
        public string ClassId
        {
            get
            {
                return this.classId;
            }
            set
            {
                this.classId = value;
            }
        }
        string pricezone;
        public string Pricezone
        {
            get
            {
                return this.pricezone;
            }
            set
            {
                this.pricezone = value;
            }
        }
        string productName;
        public string ProductName
        {
            get
            {
                return this.productName;
            }
            set
            {
                this.productName = value;
            }
        }
        int type;
        public int Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        private int? productListId;
        public int? ListId
        {
            get
            {
                return this.productListId;
            }
            set
            {
                this.productListId = value;
            }
        }
        private int? maxNum;
        public int? MaxNum
        {
            get
            {
                // Null, 0 or a negative value all read as null, so the page size falls back to the
                // site PageSize.
                if (maxNum != null && maxNum.Value > 0)
                {
                    return this.maxNum;
                }
                return null;
            }
            set
            {
                this.maxNum = value;
            }
        }
        protected override void OnInit(EventArgs e)
        {
            // A null SkinName selects the default skin path; any other value, even an empty
            // string, is used as the skin file as given.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Skin-Common_ProductList_Expand.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.rptListItems = (CustomRepeater)FindControl("rptListItems");
            // Layout is applied on every request. Data binds only on the first.
            this.rptListItems.RepeatDirection = this.RepeatDirection;
            this.rptListItems.RepeatColumns = this.RepeatColumns;
            if (!Page.IsPostBack)
            {
                BindList();
            }
        }

        /// <summary>
        /// Called only from the first-request branch, so the query runs at most once per page visit
        /// and never on postback.
        /// </summary>
        private void BindList()
        {
            rptListItems.DataSource = this.GetDataSource();
            rptListItems.DataBind();
        }

        /// <summary>
        /// Example: MaxNum 8, Desc 1, ProductName "tv,lcd" and Pricezone "[100,500]" give PageSize
        /// 8, PageIndex 0, SortBy "AddedDate", SortOrder "Asc", keywords "tv" and "lcd", and a
        /// price range from 100 to 500.
        /// </summary>
        protected ICollection<Lanvoza.Common.ProductBrowseItem> GetDataSource()
        {
            Pagination page = new Pagination();
            // MaxNum reads as null for 0 or a negative value, so MaxNum 0 uses the site PageSize.
            page.PageSize = MaxNum.HasValue ? MaxNum.Value : Lanvoza.SystemServices.HiContext.Current.SiteSettings.PageSize;
            page.PageIndex = 0;
            page.SortBy = OrderBy;
            // Desc is inverted: 0, the default, sorts descending and any other value sorts
            // ascending.
            if (Desc == 0)
            {
                page.SortOrder = "Desc";
            }
            else
            {
                page.SortOrder = "Asc";
            }
            string[] keywords = null;
            string separator = ",";
            // Stays empty when ProductName is null or empty, so Keywords is given an empty list,
            // never null.
            IList<string> keywordsitem = new List<string>();
            if (!string.IsNullOrEmpty(ProductName))
            {
                // "tv,,lcd" yields "tv" and "lcd". Empty pieces are dropped but not trimmed, so "
                // lcd" keeps its space.
                keywords = ProductName.Split(separator.ToCharArray());
                foreach (string keyword in keywords)
                {
                    if (!string.IsNullOrEmpty(keyword))
                    {
                        keywordsitem.Add(keyword);
                    }
                }
            }
            string[] priceZoneList;
            ProductBrowseQuery query = new ProductBrowseQuery();
            if (!string.IsNullOrEmpty(Pricezone))
            {
                // Pricezone must be bracketed and at least two characters long.
                // "[100,500]" becomes min 100 and max 500, while "[100]" sets
                // only min 100.
                priceZoneList = Pricezone.Substring(1, Pricezone.Length - 2).Split(separator.ToCharArray());
                // Split returns at least one element, so "[]" yields a single empty string that
                // becomes the minimum.
                if (priceZoneList.Length > 0)
                {
                    // The second argument to SafeDecimal is zero for the minimum and
                    // decimal.MaxValue for the maximum, one per bound.
                    query.MinSalePrice = Globals.SafeDecimal(priceZoneList[0].ToString(), decimal.Zero);
                    if (priceZoneList.Length > 1)
                    {
                        query.MaxSalePrice = Globals.SafeDecimal(priceZoneList[1].ToString(), decimal.MaxValue);
                    }
                }
            }
            // The query's page carries the sort and size chosen above, so the result is limited to
            // the first page of that size.
            query.Page = page;
            query.Keywords = keywordsitem;

            // Passed on as the raw string, without parsing.
            query.Categories = ClassId;
            // Only the Items collection of the result is returned and bound; nothing else from the
            // result reaches the repeater.
            return BrowseWizard.GetProductExpandList(query).Items;
        }
    }
}
