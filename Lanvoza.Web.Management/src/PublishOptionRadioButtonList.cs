using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Promotions.Components;


namespace Lanvoza.Web.Management
{
    /// <summary>
    /// This  control  provides a set of radio button for selecting product publish status
    /// </summary>
    public class PublishOptionRadioButtonList : RadioButtonList
    {
        /// <summary>
        /// Initializes  a  new  instance  of  the  PublishOptionRadioButtonList  class.
        /// </summary>
        public PublishOptionRadioButtonList()
        {
            // The first item is InSale and is selected by default. Values are enum integers in
            // invariant form.
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_Upselling"), ((int)PublishOption.InSale).ToString(CultureInfo.InvariantCulture)));
			this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_PutinStock"), ((int)PublishOption.InStock).ToString(CultureInfo.InvariantCulture)));
            this.Items[0].Selected = true;
        }

        /// <summary>
        /// Gets or sets the selected value.
        /// </summary>
        /// <remarks>
        /// 2008-1-22 Modify for  Setting  invalid  value  or  empty  string  is IndexOf(-1)
        /// </remarks>
        public PublishOption SelectedValue
        {
            // Throws a FormatException if the selection has been cleared, since the base value is
            // then empty.
            get { return (PublishOption)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
            // For an unknown value FindByValue returns null, IndexOf gives -1, and the selection
            // is cleared instead of throwing.
            set { base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture))); }
        }
    }
}
