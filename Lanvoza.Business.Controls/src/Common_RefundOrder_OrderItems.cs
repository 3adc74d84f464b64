/*
 * Hosts a DataList found by the ID listOrderItems in an external skin. It passes a data source and
 * DataBind through to it and exposes the list's Items and DataKeys to the page.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
namespace Lanvoza.Business.Controls
{
    public class Common_RefundOrder_OrderItems : TemplatedWebControl
    {
        #region vars
        public const string TagID = "list_Common_RefundOrder_OrderItems";
        #endregion

        public Common_RefundOrder_OrderItems()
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
            // A null SkinName selects the default template, kept in the Tags/Common_OrderManage
            // folder; otherwise SkinName is used. It is set before base.OnInit.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_OrderManage/Skin-Common_RefundOrder_OrderItems.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }



        private DataList listOrderItems;
        #region  ·½·¨
        protected override void AttachChildControls()
        {
            // The cast fails if the skin's listOrderItems is not a DataList.
            listOrderItems = (DataList)FindControl("listOrderItems");

        }

        [Browsable(false)]
        public object DataSource
        {
            // Reads without EnsureChildControls, so the setter or DataBind must run first.
            get { return listOrderItems.DataSource; }
            set
            {
                EnsureChildControls();
                listOrderItems.DataSource = value;
            }
        }

        public override void DataBind()
        {
            EnsureChildControls();
            // The list is handed its own current source, then it binds with no null check.
            listOrderItems.DataSource = DataSource;
            listOrderItems.DataBind();
        }

        /// <summary>
        /// Items and DataKeys skip EnsureChildControls, so read them after binding.
        /// </summary>
        public DataListItemCollection Items
        {
            get { return listOrderItems.Items; }
        }

        public DataKeyCollection DataKeys
        {
            get { return listOrderItems.DataKeys; }
        }

        #endregion
    }
}
