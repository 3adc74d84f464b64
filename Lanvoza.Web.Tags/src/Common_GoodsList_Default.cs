/*
 * Templated control that lists products in the skin's DataList "rptListItems", using a
 * SubjectListQuery built from the tag's properties. Type is cast straight to ProductState.
 * CategoryId narrows the list by class, and OrderBy and Desc control sorting. Binding runs only on
 * the first request; on postbacks, view state supplies the rows.
 */
using System;
using Lanvoza.Web.Controls;
using Lanvoza.Commodities.Components;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// Nested markup inside the tag is parsed as property values rather than child controls.
    /// </summary>
    [System.Web.UI.ParseChildren(true)]
    public class Common_GoodsList_Default : AscxTemplatedWebControl
    {
        #region 基本属性
        int? startNum = null;
        int? endNum = null;

        RepeatDirection repeatDirection;
        /// <summary>
        /// This field backs RepeatColumns, so the default is three columns.
        /// </summary>
        int repeatRows = 3;
        /// <summary>
        /// 0 means descending order, and any other value means ascending.
        /// </summary>
        int desc = 0;
        
        
        // ** 0:活动商品,1:上架商品,2:精选商品,3:新商品 **
        int type = 0;

        /// <summary>
        /// 活动商品ListId
        /// </summary>
        int? productListId = null;  


        /// <summary>
        /// Passed into the query unchanged; how zero is treated is left to the query side.
        /// </summary>
        int maxNum = 0;
        int categoryId = 0;
        string orderBy = "DisplaySequence";

        /// <summary>
        /// 设置优惠活动的显示开始
        /// </summary>
        public int? StartNum
        {
            get { return startNum; }
            set { startNum = value; }
        }

        /// <summary>
        /// 设置优惠活动的显示结束
        /// </summary>
        public int? EndNum
        {
            get { return endNum; }
            set { endNum = value; }
        }
        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

        public int RepeatColumns
        {
            get { return repeatRows; }
            set { repeatRows = value; }
        }
        public string OrderBy
        {
            get { return orderBy; }
            set { orderBy = value; }
        }
        public int Desc
        {
            get { return desc; }
            set { desc = value; }
        }
        
        /// <summary>
        /// 0:活动商品,1:上架商品,2:精选商品,3:新商品
        /// </summary>
        public int Type
        {
            get { return type; }
            set { type = value; }
        }
        public int? ListId
        {
            get { return productListId; }
            set { productListId = value; }
        }
        public int MaxNum
        {
            get { return maxNum; }
            set { maxNum = value; }
        }

        public int CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        #endregion

        #region 控件事件

        protected override void OnInit(System.EventArgs e)
        {
            if (this.SkinName == null)
                this.SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_Default.ascx";
            base.OnInit(e);
        }

        System.Web.UI.WebControls.DataList rptListItems = null;


        protected override void AttachChildControls()
        {
            rptListItems = (System.Web.UI.WebControls.DataList)this.FindControl("rptListItems");
            rptListItems.RepeatDirection = this.RepeatDirection;
            rptListItems.RepeatColumns = this.RepeatColumns;

            if (!Page.IsPostBack)
            {
                BindList();
            }
        }

        private void BindList()
        {
            // With Type 0, nothing is bound unless a ListId or a positive CategoryId is given, so
            // the list stays empty.
            if (this.type == 0)
            {
                if (!this.ListId.HasValue && this.CategoryId == 0)
                {
                    return;
                }
            }

            SubjectListQuery query = new SubjectListQuery();
            query.ListId = this.ListId;
            query.MaxNum = this.MaxNum;
            query.StartNumb = this.StartNum;
            query.EndNumb = this.EndNum;
            // Type is cast without checking, so Type 2 becomes ProductState value 2.
            query.ProductState = (ProductState)this.type;

            // The class filter is set only for a positive id; for example, CategoryId 12 gives
            // ClassId "12".
            if (this.CategoryId > 0)
                query.ClassId = this.CategoryId.ToString();


            query.SortBy = this.OrderBy;
            // For example, leaving Desc at its default of 0 sorts DisplaySequence in descending
            // order.
            if (this.Desc == 0)
            {
                query.SortOrder = "Desc";
            }
            else
            {
                query.SortOrder = "Asc";
            }
            rptListItems.DataSource = ProductCatalog.GetSubjectList(query);
            rptListItems.DataBind();
        }




        #endregion


    }
}
