/*
 * Drop-down of related-product types from ProductCatalogManager.GetRelatedTypes, with a leading
 * blank item. SelectedValue maps the blank item to null and other items to the related type id.
 * DataBind rebuilds every item each time it runs.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    public class RelatedProductTypeDropDownList : DropDownList
    {
        public string NullToDisplay
        {
            get
            {
                if (ViewState["nullToDisplay"] == null)
                {
                    return "";
                }
                else
                {
                    return (string)ViewState["nullToDisplay"];
                }
            }
            set
            {
                ViewState["nullToDisplay"] = value;
            }
        }

        #region DataBind
        public override void DataBind()
        {
            Items.Clear();

            // The blank first item with an empty value is read back as null by SelectedValue.
            Items.Add(new ListItem(NullToDisplay, string.Empty));

            IList<Lanvoza.Common.RelatedTypeInfo> relatedTypes = ProductCatalogManager.GetRelatedTypes();

            foreach (Lanvoza.Common.RelatedTypeInfo key in relatedTypes)
            {
                // Item text is the type name; item value is its RelatedTypeId as an invariant
                // string.
                Items.Add(new ListItem(key.Name, key.RelatedTypeId.ToString(CultureInfo.InvariantCulture)));
            }

            // The returned list is emptied once its entries have been copied into Items.
            relatedTypes.Clear();
        }
        #endregion

        #region SelectedValue
        public new int? SelectedValue
        {
            get
            {
                // An empty selected value becomes null; anything else is parsed as an invariant
                // integer.
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return null;
                }
                else
                {
                    return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
                }
            }
            set
            {
                if (value.HasValue)
                {
                    // An id with no matching item gives IndexOf -1, which clears the selection.
                    SelectedIndex = Items.IndexOf(Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    SelectedIndex = -1;
                }
            }
        }
        #endregion

    }
}
