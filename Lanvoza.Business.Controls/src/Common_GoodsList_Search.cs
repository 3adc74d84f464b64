/*
 * Wraps a CustomRepeater named rptSearchProducts from an external skin so that a page can feed it
 * search results. The defaults are one vertical column and a page size read from the current site
 * settings when the control is constructed. AttachChildControls finds the repeater and copies
 * RepeatDirection and RepeatColumns onto it, so both must be set before the child controls are
 * created. DataBind makes sure the repeater exists and then binds it.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Business;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Common_GoodsList_Search : TemplatedWebControl
    {
        public const string TagID = "list_Common_GoodsList_Search";

        private RepeatDirection repeatDirection;
        private int repeatColumns;
        private int pageSize;

        private CustomRepeater rptSearchProducts;

        public Common_GoodsList_Search()
        {
            this.repeatDirection = RepeatDirection.Vertical;
            this.repeatColumns = 1;
            // Read from HiContext.Current at construction, so a current context must exist at that
            // point.
            this.pageSize = HiContext.Current.SiteSettings.PageSize;
            base.ID = "list_Common_GoodsList_Search";
        }
        public override string ID
        {
            get { return base.ID; }
            // Assignments are ignored, so the fixed ID set above stays in place.
            set { }
        }

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_GoodsList/Skin-Common_GoodsList_Search.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            rptSearchProducts = (CustomRepeater)this.FindControl("rptSearchProducts");
            rptSearchProducts.RepeatDirection = this.RepeatDirection;

            rptSearchProducts.RepeatColumns = this.RepeatColumns;
           
        }
        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return this.rptSearchProducts.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                this.rptSearchProducts.DataSource = value;
            }
        }
        public override void DataBind()
        {
            this.EnsureChildControls();
            this.rptSearchProducts.DataSource = this.DataSource;
            // Binds without checking whether a data source was given.
            this.rptSearchProducts.DataBind();
        }

        public RepeatDirection RepeatDirection
        {
            get { return this.repeatDirection; }
            set { this.repeatDirection = value; }
        }
        public int RepeatColumns
        {
            get { return this.repeatColumns; }
            set { this.repeatColumns = value; }
        }

        public int PageSize
        {
            get { return this.pageSize; }
            set { this.pageSize = value; }
        }

    }
}
