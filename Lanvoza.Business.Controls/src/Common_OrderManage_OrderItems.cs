/*
 * Hosts a DataList found by the ID dlstOrderItems in an external skin. It passes a data source and
 * DataBind through to it and exposes the list's Items and DataKeys to the page.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System;
namespace Lanvoza.Business.Controls
{
    public class Common_OrderManage_OrderItems : TemplatedWebControl
    {
        #region vars
        public const string TagID = "list_Common_OrderManage_OrderItems";
        #endregion

        public Common_OrderManage_OrderItems()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            // Assignments are ignored, so the ID always stays TagID.
            set
            {
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName selects the default template under Tags/Common_OrderManage,
            // otherwise SkinName is used; it is set before base.OnInit.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_OrderManage/Skin-Common_OrderManage_OrderItems.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }



        private DataList dlstOrderItems;
        #region  ·½·¨
        protected override void AttachChildControls()
        {
            // The cast fails if the skin's dlstOrderItems is not a DataList.
            dlstOrderItems = (DataList)FindControl("dlstOrderItems");

        }

        [Browsable(false)]
        public object DataSource
        {
            // Reads without EnsureChildControls, so the setter or DataBind must run first.
            get { return dlstOrderItems.DataSource; }
            set
            {
                EnsureChildControls();
                dlstOrderItems.DataSource = value;
            }
        }

        public override void DataBind()
        {
            EnsureChildControls();
            // The list is handed its own current source, then it binds with no null check.
            dlstOrderItems.DataSource = DataSource;
            dlstOrderItems.DataBind();
        }

        public DataListItemCollection Items
        {
            // Items and DataKeys skip EnsureChildControls, so read them only after the setter or
            // DataBind has run.
            get { return dlstOrderItems.Items; }
        }

        public DataKeyCollection DataKeys
        {
            get { return dlstOrderItems.DataKeys; }
        }

        #endregion
    }
}
