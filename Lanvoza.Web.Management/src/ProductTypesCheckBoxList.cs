/*
 * A check box list of product types from ProductTypes.GetProductTypes, with each TypeName as text
 * and TypeId as value.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Lanvoza.Commodities.Components;

namespace Lanvoza.Web.Management
{
    public class ProductTypesCheckBoxList : CheckBoxList
    {
        /// <summary>
        /// Defaults to 7 columns. This field and repeatDirection replace the base properties' view
        /// state storage, so changes made in code are not kept across postbacks.
        /// </summary>
        private int repeatColumns = 7;

        public override void DataBind()
        {
            Items.Clear();
            IList<ProductTypeInfo> items = Lanvoza.Commodities.Components.ProductTypes.GetProductTypes();

            foreach (ProductTypeInfo info in items)
            {
                Items.Add(new ListItem(info.TypeName, info.TypeId.ToString()));
            }
        }

        /// <summary>
        /// Left at the enum's default, Horizontal, unlike the base list's Vertical default.
        /// </summary>
        private RepeatDirection repeatDirection;
        public override RepeatDirection RepeatDirection
        {
            get
            {
                return repeatDirection;
            }
            set
            {
                repeatDirection = value;
            }
        }

        public override int RepeatColumns
        {
            get
            {
                return repeatColumns;
            }
            set
            {
                repeatColumns = value;
            }
        }
    }
}
