/*
 * Lists brand categories in a DataList named dlstBrandList loaded from an external skin file.
 * OnInit picks the skin. When child controls are attached, the layout properties are copied onto
 * the DataList and, on the first request only, BindData fills it from
 * ProductCatalog.GetBrandCategories.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Common;
using System.Web;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class Common_Brand : Lanvoza.Web.Controls.TemplatedWebControl
    {

        private DataList dlstBrandList;
        /// <summary>
        /// Three columns unless RepeatColumns is set; RepeatDirection starts as Horizontal.
        /// </summary>
        private int repeatColumns = 3;
        private RepeatDirection repeatDirection;

        public int RepeatColumns
        {
            get
            {
                return this.repeatColumns;
            }
            set
            {
                this.repeatColumns = value;
            }
        }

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
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                // With no SkinName the default Tags/Skin-BrandList.ascx is used; otherwise
                // SkinName is the skin path.
                this.ExternalSkinFileName = "Tags/Skin-BrandList.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstBrandList = (DataList)this.FindControl("dlstBrandList");
            this.dlstBrandList.RepeatDirection = this.RepeatDirection;
            this.dlstBrandList.RepeatColumns = this.RepeatColumns;
            // Binds only on the first request; on postbacks the DataList is not rebound here.
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        /// <command>
        ///  <T>private BindData() </T>
        ///  <D>绑定数据</D>
        /// </command>
        private void BindData()
        {
            dlstBrandList.DataSource = ProductCatalog.GetBrandCategories(true, true);
            dlstBrandList.DataBind();
        }
    }
}
