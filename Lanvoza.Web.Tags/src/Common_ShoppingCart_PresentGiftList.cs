/*
 * Wraps a DataList loaded from an .ascx skin and relays its item commands. AttachChildControls
 * finds grdSaleGifts and hooks its ItemCommand, which passes through _grdSaleGifts_ItemCommand and
 * OnSaleGiftRowCommand to the public SaleGiftRowCommand event.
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
    /// <summary>
    /// 赠送礼品表格控件模板
    /// </summary>
	public class Common_ShoppingCart_PresentGiftList : AscxTemplatedWebControl
	{
		public const string TagID = "grd_Common_ShoppingCart_PresentGiftList";

		private DataList _grdSaleGifts;

        /// <summary>
        /// Handlers receive the DataList as sender, not this control, along with the original
        /// command arguments.
        /// </summary>
        public event DataListCommandEventHandler SaleGiftRowCommand;

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		public Common_ShoppingCart_PresentGiftList()
		{
			base.ID = TagID;
		}

        private void OnSaleGiftRowCommand(object sender, DataListCommandEventArgs e)
        {
            // When no handler is subscribed, the command is dropped.
            if (this.SaleGiftRowCommand != null)
            {
                this.SaleGiftRowCommand(sender, e);
            }
        }

		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
				this.SkinName = "/ascx/tags/Common_ShoppingCart/Skin-Common_ShoppingCart_PresentGift.ascx";
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			_grdSaleGifts = (DataList)FindControl("grdSaleGifts");
            // The handler is attached each time child controls are created, and it is what feeds
            // SaleGiftRowCommand.
            this._grdSaleGifts.ItemCommand+=new DataListCommandEventHandler(_grdSaleGifts_ItemCommand);
		}

        private void _grdSaleGifts_ItemCommand(object sender, DataListCommandEventArgs e)
        {
            this.OnSaleGiftRowCommand(sender, e);
        }

		[Browsable(false)]
		public Object DataSource
		{
			get { return _grdSaleGifts.DataSource; }
			set
			{
				EnsureChildControls();
				_grdSaleGifts.DataSource = value;
			}
		}

		public override void DataBind()
		{
			EnsureChildControls();
			// Binding waits until a data source has been set.
			if (_grdSaleGifts.DataSource != null) {
				_grdSaleGifts.DataBind();
			}
		}
	}
}
