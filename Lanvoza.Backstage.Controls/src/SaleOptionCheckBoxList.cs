/*
 * Shows four independent display flags, latest, hot sale, recommended and special offer, as check
 * boxes with localized labels, and exposes each one as a bool property.
 */
using System.Web;
using System.Web.UI.WebControls;
namespace Lanvoza.Backstage.Controls
{
    public class SaleOptionCheckBoxList : CheckBoxList
    {
        public SaleOptionCheckBoxList()
        {

            // Every item has an empty value, so the items can be told apart only by position. The
            // four Display properties read indexes 0 to 3 in this add order, and reordering these
            // lines would swap what each property means.
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_Latest"), ""));

            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_Hotsale"), ""));

            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_Recommended"), ""));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_SpecialOffer"), ""));

        }

        /// <summary>
        /// Each flag maps straight to one item's Selected state, so setting one flag leaves the
        /// other three unchanged.
        /// </summary>
        public bool DisplayLatest
        {
            get
            {
                return this.Items[0].Selected;
            }
            set
            {
                this.Items[0].Selected = value;
            }
        }

        public bool DisplayHotsale
        {
            get
            {
                return this.Items[1].Selected;
            }
            set
            {
                this.Items[1].Selected = value;
            }
        }
        public bool DisplayRecommended
        {
            get
            {
                return this.Items[2].Selected;
            }
            set
            {
                this.Items[2].Selected = value;
            }
        }
        public bool DisplaySpecialOffer
        {
            get
            {
                return this.Items[3].Selected;
            }
            set
            {
                this.Items[3].Selected = value;
            }
        }
    }
}
