/*
 * A drop-down list whose DataBind clears it and starts with an empty-valued option labelled by
 * NullToDisplay. CategoryId and the selection are exposed as nullable ints: CategoryId is kept in
 * view state, and the selection is derived from the base string value.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;


namespace Lanvoza.Web.Management
{
    public class ProductDropDownList : DropDownList
    {

        public string NullToDisplay //未选择时的显示文本
        {
            get
            {
                // Kept in view state, so the label survives postbacks; an unset value reads as an
                // empty string.
                if (ViewState["nullToDisplay"] == null)
                { return ""; }
                return (string)ViewState["nullToDisplay"];
            }
            set
            {
                ViewState["nullToDisplay"] = value;
            }
        }
        public override void DataBind()
        {
            Items.Clear();
            Items.Add(new ListItem(NullToDisplay, string.Empty));
            System.Collections.Generic.Dictionary<int, string> finalCategories = null;
            if (finalCategories != null)
            {
                foreach (int categoryKey in finalCategories.Keys)
                {
                    Items.Add(new ListItem(finalCategories[categoryKey], categoryKey.ToString(CultureInfo.InvariantCulture)));
                }
                finalCategories.Clear();
            }
        }
        public int? CategoryId
        {
            get
            {
                // Reads null when never set; assigning null stores null and reads back as null.
                if (ViewState["CategoryId"] == null)
                {
                    return null;
                }
                return new Nullable<int>((int)ViewState["CategoryId"]);
            }
            set
            {
                ViewState["CategoryId"] = value;
            }
        }

        public new int? SelectedValue
        {
            get
            {
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return null;
                }
                // An empty value reads as null; any other value must be an integer in invariant
                // form, or int.Parse throws.
                return new Nullable<int>(int.Parse(base.SelectedValue, CultureInfo.InvariantCulture));
            }
            set
            {
                if (value != null)
                {
                    // For an id not in the list, FindByValue returns null and IndexOf returns -1,
                    // which clears the selection just as null does.
                    base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    base.SelectedIndex =  -1;
                }
            }
        }

    }
}
