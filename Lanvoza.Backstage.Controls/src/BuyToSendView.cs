/*
 * Form fragment for a buy-X-get-Y promotion with two integer text boxes. A GiveInfo handed to the
 * Item setter is stored and copied into the boxes on the first, non-postback load. Reading Item
 * parses the boxes back into a new GiveInfo.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class BuyToSendView : AdminTemplatedWebControl
    {
        private TextBox txtBuyQuantity;
        private TextBox txtGiveQuantity;
        private Lanvoza.Common.GiveInfo give;
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-BuyToSendView.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.txtBuyQuantity = (TextBox)this.FindControl("txtBuyQuantity");
            this.txtGiveQuantity = (TextBox)this.FindControl("txtGiveQuantity");
            // The stored value is shown only if it was set before this runs on a first load; on
            // postbacks the boxes keep what the user typed.
            if (!base.Page.IsPostBack && (this.give != null))
            {
                this.txtBuyQuantity.Text = this.give.BuyQuantity.ToString(CultureInfo.InvariantCulture);
                this.txtGiveQuantity.Text = this.give.GiveQuantity.ToString(CultureInfo.InvariantCulture);
            }
        }
        public Lanvoza.Common.GiveInfo Item
        {
            get
            {
                // Parsed with the invariant culture, so "3" and "1" give GiveInfo(3, 1). Empty
                // text, as left by Reset, or any non-integer text makes int.Parse throw
                // FormatException.
                Lanvoza.Common.GiveInfo info = new Lanvoza.Common.GiveInfo(int.Parse(this.txtBuyQuantity.Text, CultureInfo.InvariantCulture), int.Parse(this.txtGiveQuantity.Text, CultureInfo.InvariantCulture));
                return info;
            }
            set
            {
                this.give = value;
            }
        }
        /// <summary>
        /// Clears only the two boxes; the stored GiveInfo is left unchanged.
        /// </summary>
        public void Reset()
        {
            this.txtBuyQuantity.Text = string.Empty;
            this.txtGiveQuantity.Text = string.Empty;
        }
    }
}
