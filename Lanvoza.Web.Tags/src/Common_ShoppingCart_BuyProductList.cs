/*
 * Wraps a GridView loaded from an .ascx skin. OnInit picks a default skin path,
 * AttachChildControls finds the grid named grdCartProduct, and DataSource and DataBind pass
 * straight through to that grid.
 */
using Lanvoza.Web.Controls;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_ShoppingCart_BuyProductList : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_ShoppingCart_BuyProductList";

        private GridView _grdCartProduct;

        

        public Common_ShoppingCart_BuyProductList()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set {}
        }

        protected override void OnInit(EventArgs e)
        {
            // A skin set in markup is kept; only a null SkinName gets the default path.
            if (this.SkinName == null)
                this.SkinName = "/ascx/tags/Common_ShoppingCart/Skin-Common_ShoppingCart_BuyProductList.ascx";
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            _grdCartProduct = (GridView)FindControl("grdCartProduct");
        }

        [Browsable(false)]
        public object DataSource
        {
            // The getter reads the grid directly, so the grid must already exist, which the setter
            // or DataBind ensures through EnsureChildControls.
            get { return _grdCartProduct.DataSource; }
            set
            {
                EnsureChildControls();
                _grdCartProduct.DataSource = value;
            }
        }

        public override void DataBind()
        {
            EnsureChildControls();
            // When no source has been set, binding is skipped and the grid keeps what it already
            // had.
            if (_grdCartProduct.DataSource != null)
            {
                _grdCartProduct.DataBind();
            }
        }
    }
}
