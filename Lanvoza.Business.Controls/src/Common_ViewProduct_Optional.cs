/*
 * Lists a product's lookup list items in a DataList, with a button that redirects to the page for
 * setting those lookup lists. OnInit chooses the skin template, and AttachChildControls finds the
 * list, button and div in it, applies the layout and IsGroup settings and wires the click. The
 * owner supplies DataSource and calls DataBind, each of which creates the child controls first
 * when needed.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using System.ComponentModel;
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_Optional : TemplatedWebControl
    {
        public const string TagID = "rpt_Common_ViewProduct_Optional";

        private DataList dlProductLookupLists;
        private IButton btnLookupList;
        private HtmlGenericControl divProductLookupLists;
        /// <summary>
        /// When true the lookup button is hidden; it takes effect only if set before the child
        /// controls are attached.
        /// </summary>
        private bool isGroup = false;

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

        public Common_ViewProduct_Optional()
        {
            // Single column unless RepeatColumns is set.
            this.repeatColumns = 1;
            base.ID = TagID;
        }

        private int repeatColumns;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_ViewProduct_Optional/Skin-Common_ViewProduct_Optional.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dlProductLookupLists = (DataList)this.FindControl("dlProductLookupLists");
            btnLookupList = ButtonManager.Create(this.FindControl("btnLookupList"));
            divProductLookupLists = (HtmlGenericControl)this.FindControl("divProductLookupLists");

            if (isGroup)
            {
                btnLookupList.Visible = false;
            }
            // Layout values are copied only here, so changes made after the child controls exist
            // do not reach the list.
            dlProductLookupLists.RepeatDirection = this.RepeatDirection;
            dlProductLookupLists.RepeatColumns = this.RepeatColumns;

            if (btnLookupList != null)
            {
                this.btnLookupList.Click += new EventHandler(btnLookupList_Click);
            }

        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return dlProductLookupLists.DataSource;
            }
            set
            {
                // EnsureChildControls runs first so the DataList exists before the value is stored
                // on it.
                this.EnsureChildControls();
                dlProductLookupLists.DataSource = value;
            }
        }
        public override void DataBind()
        {
            this.EnsureChildControls();
            // DataSource reads back from the list itself, so this reassigns the value already
            // given through the property.
            dlProductLookupLists.DataSource = DataSource;
            dlProductLookupLists.DataBind();
        }

        void btnLookupList_Click(object sender, EventArgs e)
        {
            // Redirects to the lookup list setup URL for the current productId, which goes through
            // SafeInt with 0 as fallback; Response.Redirect ends the current response.
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("setProductLookupLists", new object[] { Globals.SafeInt(Page.Request.QueryString["productId"], 0) }));
        }

        public bool IsGroup
        {
            get { return isGroup; }
            set { isGroup = value; }
        }

        private RepeatDirection repeatDirection = RepeatDirection.Horizontal;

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
    }
}
