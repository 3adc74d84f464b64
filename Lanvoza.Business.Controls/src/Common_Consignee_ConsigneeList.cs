/*
 * Templated list control that loads a skin file, takes the DataList named dtlstRegionsSelect from
 * it, and exposes that list's items, keys and data source as its own. It also re-raises the list's
 * ItemDataBound and ItemCommand events through its own events, so page handlers receive the inner
 * list's sender and event arguments unchanged. The DataSource setter and DataBind both call
 * EnsureChildControls first, so the inner list is located before it is used.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Consignee_ConsigneeList : Lanvoza.Web.Controls.TemplatedWebControl
    {
        public const string TagID = "list_Common_Consignee_ConsigneeList";
        public event Common_Consignee_ConsigneeList.DataBindEventHandler ItemDataBound;
        public event Common_Consignee_ConsigneeList.CommandEventHandler ItemCommand;
        private System.Web.UI.WebControls.DataList dtlstRegionsSelect;

        public Common_Consignee_ConsigneeList()
        {
            base.ID = "list_Common_Consignee_ConsigneeList";
        }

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

        /// <summary>
        /// Items and DataKeys read the inner list directly without ensuring child controls, so they
        /// are usable only once the skin has been attached.
        /// </summary>
        public System.Web.UI.WebControls.DataListItemCollection Items
        {
            get
            {
                return this.dtlstRegionsSelect.Items;
            }
        }

        public System.Web.UI.WebControls.DataKeyCollection DataKeys
        {
            get
            {
                return this.dtlstRegionsSelect.DataKeys;
            }
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return this.dtlstRegionsSelect.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                this.dtlstRegionsSelect.DataSource = value;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            this.dtlstRegionsSelect.DataSource = this.dtlstRegionsSelect.DataSource;
            // Unlike the comment list, this binds even when the data source is null.
            this.dtlstRegionsSelect.DataBind();
        }

        protected override void OnInit(EventArgs e)
        {
            base.ExternalSkinFileName = (base.SkinName == null) ? "Tags/Common_Consignee/Skin-Common_Consignee_ConsigneeList.ascx" : base.SkinName;
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // The skin must provide a DataList with this ID; if none is found, the handler wiring
            // below fails with a null reference.
            this.dtlstRegionsSelect = (System.Web.UI.WebControls.DataList)this.FindControl("dtlstRegionsSelect");
            // ItemCommand is raised only when the page has attached a handler to it, like
            // ItemDataBound.
            this.dtlstRegionsSelect.ItemDataBound += new DataListItemEventHandler(this.dtlstRegionsSelect_ItemDataBound);
            this.dtlstRegionsSelect.ItemCommand += new DataListCommandEventHandler(this.dtlstRegionsSelect_ItemCommand);
        }

        /// <summary>
        /// The inner list is passed on as sender, so handlers see the DataList rather than this
        /// control.
        /// </summary>
        private void dtlstRegionsSelect_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if (this.ItemDataBound != null)
            {
                this.ItemDataBound(sender, e);
            }
        }

        private void dtlstRegionsSelect_ItemCommand(object source, DataListCommandEventArgs e)
        {
            if (this.ItemCommand != null)
            {
                this.ItemCommand(source, e);
            }
        }

        /// <summary>
        /// Handler signature for ItemDataBound, matching DataListItemEventHandler.
        /// </summary>
        public delegate void DataBindEventHandler(object sender, DataListItemEventArgs e);

        public delegate void CommandEventHandler(object sender, DataListCommandEventArgs e);
    }
}
