/*
 * Hosts a DataList found by the ID listOrders in an external skin and passes a data source and
 * DataBind through to it. It forwards that list's ItemCommand and ItemDataBound to events of its
 * own, so the page can handle row commands and row binding without reaching into the skin.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System;
namespace Lanvoza.Business.Controls
{
    public class Common_OrderManage_OrderList : TemplatedWebControl
    {
        #region vars
        public const string TagID = "list_Common_OrderManage_OrderList";
        #endregion

        public Common_OrderManage_OrderList()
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
                this.ExternalSkinFileName = "Tags/Common_OrderManage/Skin-Common_OrderManage_OrderList.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }



        private DataList listOrders;
        #region  ·½·¨
        protected override void AttachChildControls()
        {
            listOrders = (DataList)FindControl("listOrders");
            // The handlers are attached only here, so the forwarded events fire only once the
            // child controls exist.
            listOrders.ItemCommand+= new DataListCommandEventHandler(listOrders_ItemCommand);
            listOrders.ItemDataBound+=new DataListItemEventHandler(listOrders_ItemDataBound);

        }


        private void listOrders_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // With no subscriber the row event is dropped; the DataList itself is passed on as
            // sender.
            if (this.ItemDataBound != null)
            {
                this.ItemDataBound(sender, e);
            }
        }

        private void listOrders_ItemCommand(object source, DataListCommandEventArgs e)
        {
            // A command with no subscriber is ignored; the source and arguments pass through
            // unchanged.
            if (this.ItemCommand != null)
            {
                this.ItemCommand(source, e);
            }
        }

        public DataKeyCollection DataKeys
        {
            // Skips EnsureChildControls, so read it after binding.
            get{ return listOrders.DataKeys;}
        }

        [Browsable(false)]
        public object DataSource
        {
            // Reads without EnsureChildControls, so the setter or DataBind must run first.
            get { return listOrders.DataSource; }
            set
            {
                EnsureChildControls();
                listOrders.DataSource = value;
            }
        }

        public override void DataBind()
        {
            EnsureChildControls();
            // Rebinds with the list's own current source and no null check.
            listOrders.DataSource = DataSource;
            listOrders.DataBind();
        }

        #endregion

        #region ItemDataBound
        /// <summary>
        /// Raised for each row bound in listOrders.
        /// </summary>
        public event DataBindEventHandler ItemDataBound;
        public delegate void DataBindEventHandler(object sender, DataListItemEventArgs e);
        #endregion

        #region ItemCommand
        /// <summary>
        /// Raised when a control inside a listOrders row fires a command.
        /// </summary>
        public event CommandEventHandler ItemCommand;
        public delegate void CommandEventHandler(object sender, DataListCommandEventArgs e);
        #endregion
    }
}
