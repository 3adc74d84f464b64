/*
 * Templated control that loads an .ascx skin and shows countdown products in the skin's DataList
 * "rptCountDownsProducts". Repeat layout is copied into that list once, when child controls are
 * attached. Rows come only from a DataSource that the page assigns before calling DataBind,
 * because the control does no querying of its own.
 */
using System;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using Lanvoza.SystemServices;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Tags
{
    public class Common_GoodsList_CountDown : AscxTemplatedWebControl
    {
        public const string TagID = "Common_GoodsList_CountDown";
        DataList rptCountDownsProducts;
        
        #region 构造
        public Common_GoodsList_CountDown()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }


        #endregion
        #region 基本属性
        RepeatDirection repeatDirection = RepeatDirection.Vertical;

        int repeatColumns = 1;
        /// <summary>
        /// Evaluated when the control is constructed, so it needs HiContext.Current and its site
        /// settings to be available then.
        /// </summary>
        int pageSize = HiContext.Current.SiteSettings.PageSize;

        
        #endregion
        #region 方法

        protected override void OnInit(System.EventArgs e)
        {
            // The default skin applies only when the page left SkinName null before Init.
            if (this.SkinName == null)
                this.SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_CountDown.ascx";
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
                        
            rptCountDownsProducts = (DataList)this.FindControl("rptCountDownsProducts");
            // Set only at attach time, so layout properties have to be assigned before the child
            // controls are created.
            rptCountDownsProducts.RepeatDirection = this.RepeatDirection;
            rptCountDownsProducts.RepeatColumns = this.RepeatColumns;
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return rptCountDownsProducts.DataSource;
            }
            set
            {
                // EnsureChildControls loads the skin first; without it, rptCountDownsProducts
                // would still be null.
                this.EnsureChildControls();
                rptCountDownsProducts.DataSource = value;
            }
        }

        public override void DataBind()
        {
            // The children must exist before the inner list is bound to the assigned source.
            this.EnsureChildControls();
            rptCountDownsProducts.DataSource = this.DataSource;
            rptCountDownsProducts.DataBind();
        }
        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

        public int RepeatColumns
        {
            get { return repeatColumns; }
            set { repeatColumns = value; }
        }

        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }


        #endregion
    }
}
