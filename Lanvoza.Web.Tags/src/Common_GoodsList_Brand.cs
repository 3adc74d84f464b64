/*
 * Templated control that loads an .ascx skin and lists brand products in the skin's DataList
 * "rptBrandProducts". Layout settings are copied into that list once, when the child controls are
 * attached. Data has to be pushed in from outside through DataSource or DataBind, since the
 * control never fetches data itself.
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
    public class Common_GoodsList_Brand : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_GoodsList_Brand";
        DataList rptBrandProducts;
        

        #region 构造
        public Common_GoodsList_Brand()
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
        /// Read from the current site settings when the control is constructed, so
        /// HiContext.Current must exist at that point.
        /// </summary>
        int pageSize = HiContext.Current.SiteSettings.PageSize;

  

        #endregion
        #region 方法

        protected override void OnInit(System.EventArgs e)
        {
            // The default skin is used only when the page did not set SkinName before Init.
            if (this.SkinName == null)
                this.SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_Brand.ascx";
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {

            rptBrandProducts = (DataList)this.FindControl("rptBrandProducts");
            // Copied once here, so RepeatDirection and RepeatColumns must be set before child
            // controls are created, or later changes will not reach the list.
            rptBrandProducts.RepeatDirection = this.RepeatDirection;
            rptBrandProducts.RepeatColumns = this.RepeatColumns;
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return rptBrandProducts.DataSource;
            }
            set
            {
                // Ensures the skin is loaded and the list found before assigning, because
                // rptBrandProducts is null until AttachChildControls has run.
                this.EnsureChildControls();
                rptBrandProducts.DataSource = value;
            }
        }

        public override void DataBind()
        {
            // Creates the children first, then binds the inner DataList to whatever source was
            // assigned through DataSource.
            this.EnsureChildControls();
            rptBrandProducts.DataSource = this.DataSource;
            rptBrandProducts.DataBind();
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
