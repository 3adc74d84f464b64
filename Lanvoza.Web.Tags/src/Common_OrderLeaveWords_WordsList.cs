/*
 * A templated control built around a DataList named "dls" from its skin .ascx. OnInit sets a
 * default skin, and AttachChildControls captures the list and hooks its ItemDataBound. That event
 * is re-raised through this control's own ItemDataBound so pages can handle each row. DataSource,
 * DataKeys and DataBind forward to the list, and the ID stays fixed to TagID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class Common_OrderLeaveWords_WordsList : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_OrderLeaveWords_WordsList";

        public delegate void DataBindEventHandler(object sender, DataListItemEventArgs e);
        /// <summary>
        /// This is the private backing delegate for the public ItemDataBound event, and it is null
        /// until a handler is added.
        /// </summary>
        private event DataBindEventHandler itemDataBound;

        private DataList dls;

        /// <summary>
        /// 构造此控件
        /// </summary>
        public Common_OrderLeaveWords_WordsList()
        {
            base.ID = TagID;
        }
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
        /// DataBound事件，遍历列表项时发生
        /// </summary>
        public event DataBindEventHandler ItemDataBound
        {
            add { itemDataBound += value; }
            remove { itemDataBound -= value; }
        }

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                SkinName = "/ascx/tags/Common_OrderLeaveWords/Skin-Common_OrderLeaveWords_WordsList.ascx";
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dls = (DataList)FindControl("dls");
            // The forwarder reads the event field when each item binds, so handlers added at any
            // point before binding are called.
            dls.ItemDataBound += new DataListItemEventHandler(listOrders_ItemDataBound);
        }

        private void listOrders_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Handlers receive the DataList as sender, not this control, together with the list's
            // own item arguments.
            if (itemDataBound != null)
                itemDataBound(sender, e);
        }

        /// <summary>
        /// 获取DataList的DataKey集合
        /// </summary>
        public DataKeyCollection DataKeys
        {
            get
            {
                // This reads the field without EnsureChildControls, so the list must already be
                // attached.
                return dls.DataKeys;
            }
        }

        /// <summary>
        /// 重写DataSource
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public object DataSource
        {
            get
            {
                return this.dls.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                this.dls.DataSource = value;
            }
        }

        /// <summary>
        /// 重写DataBind
        /// </summary>
        public override void DataBind()
        {
            EnsureChildControls();
            this.dls.DataSource = DataSource;
            // The list is bound even when no source was set, unlike the lists here that skip a
            // null source.
            this.dls.DataBind();
        }
    }
}
