/*
 * Shows the cart's products in a skinned GridView and exposes that grid's rows, data keys, row
 * events, header styling and row styling to the hosting page. After the skin loads,
 * AttachChildControls finds the grid, relays its RowCommand and RowDataBound through this
 * control's own events, and copies the style properties onto it. Those properties must therefore
 * be set before child controls are created.
 */
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_ProductList : TemplatedWebControl
    {
        public const string TagID = "grd_Common_ShoppingCart_ProductList";
        /// <summary>
        /// Same signature as GridViewRowEventHandler; subscribers receive the inner grid as sender.
        /// </summary>
        public delegate void DataBindEventHandler(object sender, GridViewRowEventArgs e);

        public event DataBindEventHandler RowDataBound;

        public delegate void CommandEventHandler(object sender, GridViewCommandEventArgs e);

        public event CommandEventHandler RowCommand;

        private GridView grdShoppingCart;
        /// <summary>
        /// Backing fields for HeaderBackColor, HeadeHight and ItemStyle; they are read only in
        /// AttachChildControls.
        /// </summary>
        private Color backColor;
        private Unit height;
        private string itemStyle;

        public Common_ShoppingCart_ProductList()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }


        protected override void OnInit(System.EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Tags/Common_ShoppingCart/Skin-Common_ShoppingCart_ProductList.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);


        }

        protected override void AttachChildControls()
        {

            grdShoppingCart = (GridView)FindControl("grdShoppingCart");
            grdShoppingCart.RowCommand += new GridViewCommandEventHandler(grdShoppingCart_RowCommand);
            grdShoppingCart.RowDataBound += new GridViewRowEventHandler(grdShoppingCart_RowDataBound);
            // An empty ItemStyle leaves the row CSS class from the skin untouched.
            if (!string.IsNullOrEmpty(ItemStyle))
            {
                grdShoppingCart.RowStyle.CssClass = ItemStyle;
            }
            // HeaderBackColor and HeadeHight hold their types' default values until a page sets
            // them, and those are the values tested and copied here.
            if (!string.IsNullOrEmpty(HeaderBackColor.ToString()))
            {
                grdShoppingCart.HeaderStyle.BackColor = HeaderBackColor;
            }
            if (!string.IsNullOrEmpty(HeadeHight.ToString()))
            {
                grdShoppingCart.HeaderStyle.Height = HeadeHight;
            }

        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return grdShoppingCart.DataSource;
            }
            set
            {
                // Setting the source creates the child controls first, so a page may assign it
                // before the grid has been found.
                EnsureChildControls();
                grdShoppingCart.DataSource = value;
            }
        }


        public override void DataBind()
        {
            // Unlike the other list wrappers, this binds even when no source has been set.
            EnsureChildControls();
            grdShoppingCart.DataSource = DataSource;
            grdShoppingCart.DataBind();

        }

        private void grdShoppingCart_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Raised only when a page has subscribed to RowDataBound.
            if (RowDataBound != null) RowDataBound(sender, e);
        }

        private void grdShoppingCart_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Likewise, RowCommand is raised only when a page has subscribed to it.
            if (RowCommand != null) RowCommand(sender, e);
        }

        /// <summary>
        /// Reads the inner grid directly, so the child controls must already have been created.
        /// </summary>
        public GridViewRowCollection Rows
        {
            get { return grdShoppingCart.Rows; }
        }

        public DataKeyArray DataKeys
        {
            get { return grdShoppingCart.DataKeys; }
        }

        /// <summary>
        /// A plain property over backColor; it affects the grid only if set before
        /// AttachChildControls runs.
        /// </summary>
        public Color HeaderBackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        public Unit HeadeHight
        {
            get { return height; }
            set { height = value; }
        }

        public string ItemStyle
        {
            get { return itemStyle; }
            set { itemStyle = value; }
        }
    }
}
