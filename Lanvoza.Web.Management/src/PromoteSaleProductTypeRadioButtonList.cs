using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Promotions.Components;


namespace Lanvoza.Web.Management
{
    /// <summary>
    /// This  control  provides  a  set  of  radio  button  for  creating product promotion type
    /// </summary>
    public class PromoteSaleProductTypeRadioButtonList : RadioButtonList
    {
        /// <summary>
        /// Initializes  a  new  instance  of  the  PromoteSaleProductTypeRadioButtonList  class.
        /// </summary>
        public PromoteSaleProductTypeRadioButtonList()
        {
            // Item values are the enum's integers written with the invariant culture, so
            // SelectedValue can parse them back whatever the request culture is.
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteSaleProductTypesRadioButtonList_In"), ((int)PromoteSalesProductType.QualifiedProduct).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteSaleProductTypesRadioButtonList_Out"), ((int)PromoteSalesProductType.IncentiveProduct).ToString(CultureInfo.InvariantCulture)));
            this.RepeatDirection = RepeatDirection.Horizontal;
            // Selecting the first item keeps the getter from parsing an empty value on a fresh
            // control.
            this.Items[0].Selected = true;
        }

        /// <remarks>
        /// 2008-1-22 Modify for  Setting  invalid  value  or  empty  string  is IndexOf(-1)
        /// </remarks>
        public PromoteSalesProductType SelectedValue
        {
            // With no item selected the base value is empty and int.Parse throws a
            // FormatException.
            get { return (PromoteSalesProductType)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
            set { base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture))); }
        }
    }
}
