/*
 * Wraps a skinned GridView of chosen gifts and passes its row-deleting requests to pages through
 * SelectGiftRowDeleting. OnInit sets the skin file, AttachChildControls locates grdGifts and
 * subscribes to RowDeleting, and DataSource and DataBind forward to the grid.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_SelectGift : TemplatedWebControl
    {
        public const string TagID = "list_Common_ShoppingCart_SelectGift";


        private GridView grdGifts;

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_SelectGift()
        {
            base.ID = TagID;
        }
        public event GridViewDeleteEventHandler SelectGiftRowDeleting;
        /// <summary>
        /// Subscribers receive the grid as sender and the same GridViewDeleteEventArgs, so setting
        /// e.Cancel reaches the grid.
        /// </summary>
        private void OnSelectGiftRowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            if (SelectGiftRowDeleting != null)
            {
                SelectGiftRowDeleting(sender, e);
            }
        }

        protected override void OnInit(System.EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Tags/Common_ShoppingCart/Skin-Common_ShoppingCart_SelectGift.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);


        }

        protected override void AttachChildControls()
        {
            grdGifts = (GridView)FindControl("grdGifts");
            // The skin must include a GridView with ID grdGifts; if the grid is missing, this line
            // throws.
            grdGifts.RowDeleting += new GridViewDeleteEventHandler(grdGifts_RowDeleting);

        }


        private void grdGifts_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            OnSelectGiftRowDeleting(sender, e);
        }


        [Browsable(false)]
        public object DataSource
        {
            get
            {
                // The getter does not call EnsureChildControls, so the setter or DataBind must
                // already have found the grid.
                return grdGifts.DataSource;
            }
            set
            {
                EnsureChildControls();
                grdGifts.DataSource = value;
            }
        }


        public override void DataBind()
        {
            EnsureChildControls();
            // When no source was assigned, DataBind does nothing.
            if (grdGifts.DataSource != null)
            {
                grdGifts.DataBind();
            }
        }
    }
}
