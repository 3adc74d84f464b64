/*
 * Hosts a skin-loaded GridView of card products and passes its row-delete requests on to page
 * code. OnInit picks the skin, and AttachChildControls finds grdCardProduct and routes its
 * RowDeleting to DeleteEvent. DataSource, DataBind and DataKeys forward to the grid, so a
 * DeleteEvent handler can look up the key of the row being deleted. The control's ID stays fixed
 * at TagID.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_MyCard_CardList : TemplatedWebControl
    {
        public const string TagID = "list_Common_MyCard_CardList";

        public Common_MyCard_CardList()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public event DeleteEventHandler DeleteEvent;

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName selects the built-in skin. Any other value is used as the skin path.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_MyCard/Skin-Common_MyCard_CardList.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdCardProduct = (GridView)this.FindControl("grdCardProduct");
            this.grdCardProduct.RowDeleting += new GridViewDeleteEventHandler(grdCardProduct_RowDeleting);
        }

        private void grdCardProduct_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The grid itself is passed as sender along with the original arguments, so a handler
            // can combine e.RowIndex with DataKeys.
            this.DeleteEvent(sender,e);
        }

        public DataKeyArray DataKeys
        {
            // This reads the grid directly, so it needs the child controls to have been attached
            // already.
            get { return this.grdCardProduct.DataKeys; }
        }

        GridView grdCardProduct;
        [Browsable(false)]
        public object DataSource
        {
            get { return this.grdCardProduct.DataSource; }
            set
            {
                this.EnsureChildControls();
                this.grdCardProduct.DataSource = value;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            // When no source is set, the bind is skipped and the grid keeps its current rows.
            if (this.grdCardProduct.DataSource != null)
            {
                this.grdCardProduct.DataBind();
            }
        }

        public delegate void DeleteEventHandler(object sender, GridViewDeleteEventArgs e);

    }
}
