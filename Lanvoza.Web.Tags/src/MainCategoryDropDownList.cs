/*
 * Drop-down list of the main product categories, with a leading entry that has an empty value. It
 * shows SelectedValue as a nullable int, where null stands for that leading entry.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using System.Collections;
using System.Globalization;

namespace Lanvoza.Web.Tags
{
    public class MainCategoryDropDownList : DropDownList
    {
        /// <summary> 第一条记录，null时显示的值，如“请选择分类”、“无分类”、“全部分类”等 </summary> 
        private string nullToDisplay = "";
        /// <summary> 第一条记录，null时显示的值，如“请选择分类”、“无分类”、“全部分类”等 </summary> 
        public string NullToDisplay
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }
        
        /// <summary> 数据绑定 </summary> 
        public override void DataBind()
        {
            Items.Clear();
            // Empty value, so choosing this entry makes SelectedValue null.
            Items.Add(new ListItem(NullToDisplay, String.Empty));

            IList<CategoryInfo> categories = ProductCatalog.GetMainCategories();
            foreach (CategoryInfo category in categories)
            {
                
                Items.Add(new ListItem(category.Name, category.CategoryId.ToString(CultureInfo.InvariantCulture)));
            }
            categories.Clear();
        }


        /// <summary> 当前选择的值，为SelectedValue的重载。</summary> 
        public new int? SelectedValue
        {
            get
            {
                // An empty base value, as on the leading entry, gives null. Otherwise the value is
                // parsed, for example "12" becomes 12.
                return string.IsNullOrEmpty(base.SelectedValue) ? null : (int?)int.Parse(base.SelectedValue);
            }
            set
            {
                if (value.HasValue)
                {
                    // FindByValue returns null for an unknown id, IndexOf(null) is then -1, and
                    // the selection is cleared, the same result as assigning null.
                    SelectedIndex = Items.IndexOf(Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    SelectedIndex = -1;
                }
            }
        }
    }
}
