using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// This  control  provides  a  set  of  capacity  for  setting product sale status
    /// </summary>
    public class SaleOptionCheckBoxList : CheckBoxList
    {
        /// <summary>
        /// Initializes a new instance of the SaleOptionCheckBoxList class.
        /// </summary>
        public SaleOptionCheckBoxList()
        {
            // All four values are empty, so items are told apart only by position. The properties
            // below read indices 0 to 3 in this add order, and reordering or inserting an item
            // here changes which flag each property reports.
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_Latest"), ""));
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_Hotsale"), ""));
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_Recommended"), ""));
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_SpecialOffer"), ""));
        }

        /// <summary>
        /// Gets or sets a value indicating whether [display latest].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [display latest]; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayLatest
        {
            // Latest is item 0.
            get{ return this.Items[0].Selected; }
            set{ this.Items[0].Selected = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [display hotsale].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [display hotsale]; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayHotsale
        {
            // Hot sale is item 1.
            get{ return this.Items[1].Selected; }
            set{ this.Items[1].Selected = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [display recommended].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [display recommended]; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayRecommended
        {
            // Recommended is item 2.
            get{ return this.Items[2].Selected; }
            set{ this.Items[2].Selected = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [display special offer].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [display special offer]; otherwise, <c>false</c>.
        /// </value>
        public bool DisplaySpecialOffer
        {
            // Special offer is item 3. Any number of these flags can be true at once.
            get{ return this.Items[3].Selected; }
            set{ this.Items[3].Selected = value; }
        }
    }
}
