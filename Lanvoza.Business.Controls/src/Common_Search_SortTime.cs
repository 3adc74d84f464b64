/*
 * Image link button that flips a time sort between ascending and descending on each click and
 * raises Sorting with the new order and the column name AddedDate. The current order, the image to
 * show and the three configured image URLs all live in ViewState, so they survive postbacks. The
 * click handler updates that state, and Render then shows DefaultImageUrl until the first click
 * and ShowImageUrl after it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Search_SortTime : ImageLinkButton
    {
        #region 声明常量
        /// <summary>
        /// Fixed control ID; because the ID setter ignores assignments, every instance carries this
        /// name.
        /// </summary>
        public const string TagID = "btn_Common_Search_SortTime";
        #endregion

        #region 声明构造函数
        public Common_Search_SortTime()
        {
            base.ID = TagID;
            this.ShowText = false;
        }
        #endregion

        #region 响应事件
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Event handlers are not kept between requests, so the click handler is attached again
            // on each load; postback events fire after OnLoad, so it is in place in time.
            this.Click += new EventHandler(Common_Search_SortTime_Click);
        }
        private void Common_Search_SortTime_Click(object sender, EventArgs e)
        {
            // Trace: on the first click SortOrder is null, so it becomes ASC with DescImageUrl and
            // the SortTimeUp tooltip; the next click makes it DESC with AscImageUrl and the
            // SortTimeDown tooltip.
            if ((string)ViewState["SortOrder"] == "ASC")
            {
                ViewState["SortOrder"] = "DESC";
                ViewState["ShowImageUrl"] = ViewState["AscImageUrl"];
                this.Alt = string.Format((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Message_SortTimeDown"));
            }
            else if ((string)ViewState["SortOrder"] == "DESC" || ViewState["SortOrder"] == null || string.IsNullOrEmpty((string)ViewState["SortOrder"]))
            {
                ViewState["SortOrder"] = "ASC";
                ViewState["ShowImageUrl"] = ViewState["DescImageUrl"];
                this.Alt = string.Format((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Message_SortTimeUp"));
            }
            // Raised after the state change, so handlers receive the order just chosen.
            this.OnSorting((string)ViewState["SortOrder"], "AddedDate");

        }
        protected override void Render(HtmlTextWriter writer)
        {
            // Reads ViewState directly, so an unset image gives a null ImageUrl rather than the
            // empty string the property getters return.
            if (this.ViewState["SortOrder"] != null)
            {
                ImageUrl = (string)this.ViewState["ShowImageUrl"];
            }
            else
            {
                ImageUrl = (string)this.ViewState["DefaultImageUrl"];
            }
            base.Render(writer);
        }
        #endregion

        #region 定义属性，显示
        /// <summary>
        /// Each image URL property is backed by ViewState and reads as an empty string when never
        /// set.
        /// </summary>
        public string DefaultImageUrl
        {
            get
            {
                if (this.ViewState["DefaultImageUrl"] != null)
                {
                    return (string)this.ViewState["DefaultImageUrl"];
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["DefaultImageUrl"] = value;
            }
        }
        public string AscImageUrl
        {
            get
            {
                if (this.ViewState["AscImageUrl"] != null)
                {
                    return (string)this.ViewState["AscImageUrl"];
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["AscImageUrl"] = value;
            }
        }
        public string DescImageUrl
        {
            get
            {
                if (this.ViewState["DescImageUrl"] != null)
                {
                    return (string)this.ViewState["DescImageUrl"];
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["DescImageUrl"] = value;
            }
        }
        public string ShowImageUrl
        {
            get
            {
                if (this.ViewState["ShowImageUrl"] != null)
                {
                    return (string)this.ViewState["ShowImageUrl"];
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["ShowImageUrl"] = value;
            }
        }
        #endregion

        #region 声明委托和事件
        /// <summary>
        /// sortOrder carries the stored order string and sortOrderBy the column name; with no
        /// subscriber a click only changes the stored state.
        /// </summary>
        public delegate void SortingHandler(string sortOrder, string sortOrderBy);
        public event SortingHandler Sorting;
        private void OnSorting(string sortOrder, string sortOrderBy)
        {
            if (Sorting != null)
            {
                Sorting(sortOrder, sortOrderBy);
            }
        }
        /// <summary>
        /// The setter discards every value, so markup or code cannot rename the control; the
        /// constructor names it through base.ID instead.
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
        #endregion
    }
}
