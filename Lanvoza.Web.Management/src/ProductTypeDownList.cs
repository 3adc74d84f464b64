/*
 * Fills a drop-down with the product types and exposes the selection as a nullable integer id,
 * with an optional leading empty-valued item that stands for no type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Represents a Control that displays the product type info.
    /// </summary>
    public class ProductTypeDownList : DropDownList
    {
        private bool allowNull = true;
        public bool AllowNull
        {
            get { return allowNull; }
            set { allowNull = value; }
        }

        private string nullToDisplay = "";

        public string NullToDisplay
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }

        /// <summary>
        /// Rebuilds the items on each call: the empty item first when AllowNull is true, then one
        /// item per type with its TypeId as value, in the order GetProductTypes returns them.
        /// </summary>
        public override void DataBind()
        {
            this.Items.Clear();
            IList<ProductTypeInfo> list = Lanvoza.Commodities.Components.ProductTypes.GetProductTypes();
            if (this.AllowNull)
            {
                base.Items.Add(new ListItem(this.NullToDisplay, string.Empty));
            }
            foreach (ProductTypeInfo pt in list)
            {
                base.Items.Add(new ListItem(pt.TypeName, pt.TypeId.ToString()));
            }
        }

        /// <remarks>
        /// 2008-1-22 Modify  for  Setting  invalid  value  or  empty  string  is IndexOf(-1)
        /// </remarks>
        public int? SelectedValue
        {
            get 
            {
                // An empty value, from the leading item or from no selection, reads as null rather
                // than a number.
                if (string.IsNullOrEmpty(base.SelectedValue))
                    return null;
                else
                    return Globals.SafeInt(base.SelectedValue, 0);
            }

            set
            {
                // Null, zero and negative ids all map to the empty value, which matches the
                // leading item when AllowNull is true; 5, for example, selects the item whose
                // value is "5".
                if (value.HasValue && (value > 0)) base.SelectedValue = value.Value.ToString();
                else base.SelectedValue = string.Empty;
            }
        }
    }
}
