/*
 * A templated control that loads a skin .ascx and exposes the DataList "dlstOrderItems" from it.
 * OnInit chooses the default skin, and AttachChildControls captures the list. DataSource and
 * DataBind forward to the list, and DataBind always binds. Items and DataKeys then let page code
 * walk the bound rows and their keys, and the ID stays fixed to TagID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class Common_OrderManage_OrderItems : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_OrderManage_OrderItems";

        private DataList dlstOrderItems;

        /// <summary>
        /// 重写ID
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            { }
        }

        /// <summary>
        /// 构造此控件
        /// </summary>
        public Common_OrderManage_OrderItems()
        {
            base.ID = TagID;
        }

        protected override void OnInit(EventArgs e)
        {
            // A skin set before Init is kept; otherwise this default is used.
            if (SkinName == null)
                SkinName = "/ascx/tags/Common_OrderManage/Skin-Common_OrderManage_OrderItems.ascx";
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dlstOrderItems = (DataList)FindControl("dlstOrderItems");
        }

        /// <summary>
        /// 重写DataSource
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public object DataSource
        {
            get
            {
                return this.dlstOrderItems.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                this.dlstOrderItems.DataSource = value;
            }
        }

        /// <summary>
        /// 重写DataBind
        /// </summary>
        public override void DataBind()
        {
            EnsureChildControls();
            this.dlstOrderItems.DataSource = DataSource;
            // Binding runs even without a source, and base.DataBind is not called.
            this.dlstOrderItems.DataBind();
        }

        /// <summary>
        /// Items and DataKeys read the field without EnsureChildControls, so child controls must
        /// exist first; both reflect the list's last binding.
        /// </summary>
        public DataListItemCollection Items
        {
            get
            {
                return this.dlstOrderItems.Items;
            }
        }

        public DataKeyCollection DataKeys
        {
            get
            {
                return this.dlstOrderItems.DataKeys;
            }
        }
    }
}
