/*
 * Wraps a skinned GridView of gifts and relays its row commands to pages through the
 * SaleGiftRowCommand event. OnInit picks the skin, AttachChildControls finds grdSaleGifts and
 * hooks its RowCommand, and DataSource and DataBind forward to the grid.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_PresentGiftList : TemplatedWebControl
    {
        public const string TagID = "grd_Common_ShoppingCart_PresentGiftList";

        private GridView grdSaleGifts;

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_PresentGiftList()
        {
            base.ID = TagID;
        }
        public event GridViewCommandEventHandler SaleGiftRowCommand;

        /// <summary>
        /// Raises SaleGiftRowCommand with the grid as sender; when there are no subscribers, the
        /// command is dropped.
        /// </summary>
        private void OnSaleGiftRowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (SaleGiftRowCommand != null)
            {
                SaleGiftRowCommand(sender, e);
            }
        }

        protected override void OnInit(System.EventArgs e)
        {
            // A null SkinName selects the default skin file; any other value, even an empty
            // string, is used as given.
            if (SkinName == null)
            {
                ExternalSkinFileName = "Tags/Common_ShoppingCart/Skin-Common_ShoppingCart_PresentGift.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);


        }

        protected override void AttachChildControls()
        {

            grdSaleGifts = (GridView)FindControl("grdSaleGifts");
            // The skin must contain a GridView with ID grdSaleGifts; otherwise this subscription
            // throws.
            grdSaleGifts.RowCommand += new GridViewCommandEventHandler(grdSaleGifts_RowCommand);
        }

        private void grdSaleGifts_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            OnSaleGiftRowCommand(sender, e);
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                // The getter reads the grid without calling EnsureChildControls, so the setter or
                // DataBind must already have created it.
                return grdSaleGifts.DataSource;
            }
            set
            {
                EnsureChildControls();
                grdSaleGifts.DataSource = value;
            }
        }


        public override void DataBind()
        {
            EnsureChildControls();
            // A null source skips binding and leaves the grid's rows unchanged.
            if (grdSaleGifts.DataSource != null)
            {
                grdSaleGifts.DataBind();
            }
        }
    }
}
