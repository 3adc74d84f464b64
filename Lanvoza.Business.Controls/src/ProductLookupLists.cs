/*
 * Shows a product's lookup-list entries in a templated data list, with an optional button that
 * redirects to the setProductLookupLists URL. AttachChildControls locates the list, wraps the
 * button through ButtonManager and hooks its click event. DataBind then binds the caller's
 * DataSource, hides the button in group mode and hides the wrapper when there is nothing to show.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
using System.Collections.Generic;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 代表商品的分列搭配列表
    /// </summary>
    public class ProductLookupLists : TemplatedWebControl
    {
        private DataList dlProductLookupLists;
        private IButton btnLookupList;
        private HtmlGenericControl divProductLookupLists;

        /// <summary>
        /// Held in a plain field rather than view state, so it must be set on every request before
        /// DataBind is called.
        /// </summary>
        private IList<ProductLookupListInfo> datasource;

        /// <summary>
        /// When true, DataBind hides the button.
        /// </summary>
        private bool isGroup = false;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Skin-ProductLookupLists.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlProductLookupLists = (DataList)this.FindControl("dlProductLookupLists");
            // ButtonManager.Create wraps whatever control the template provides, and its result
            // can be null; hence the check below.
            this.btnLookupList = ButtonManager.Create(this.FindControl("btnLookupList"));
            this.divProductLookupLists = (HtmlGenericControl)this.FindControl("divProductLookupLists");
            if (this.btnLookupList != null)
            {
                // The handler is attached on every request, including postbacks, which is what
                // allows the click event to be raised.
                this.btnLookupList.Click += new EventHandler(this.btnLookupList_Click);
            }
        }


        /// <summary>
        /// 绑定的数据源
        /// </summary>
        public IList<ProductLookupListInfo> DataSource
        {
            get
            {
                return this.datasource;
            }

            set
            {
                this.datasource = value;
            }
        }

        public bool IsGroup
        {
            get
            {
                return isGroup;
            }
            set
            {
                isGroup = value;
            }
        }


        public override void DataBind()
        {
            // Loads the template first, so the fields are set even if DataBind runs before child
            // controls would otherwise be created.
            this.EnsureChildControls();

            this.dlProductLookupLists.DataSource = this.DataSource;
            this.dlProductLookupLists.DataBind();

            if (IsGroup && btnLookupList != null)
            {
                btnLookupList.Visible = false;
            }

            this.divProductLookupLists.Visible = (this.DataSource != null && this.DataSource.Count > 0);
        }

        /// <summary>
        /// Reads productId from the query string, using 0 when it is absent or not an integer. It
        /// formats that id into the setProductLookupLists site URL and redirects there, which ends
        /// the current response.
        /// </summary>
        private void btnLookupList_Click(object sender, EventArgs e)
        {
            //跳转到套餐编辑页面
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("setProductLookupLists", new object[] { Globals.SafeInt(this.Page.Request.QueryString["productId"], 0) }));
        }
    }
}
