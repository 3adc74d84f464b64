/*
 * Drop-down of main product categories with a fixed ID. DataBind rebuilds the items by hand: first
 * a placeholder whose text comes from resources and whose value is empty, then one item per main
 * category keyed by its id. SelectedValue exposes the choice as a nullable int, with the
 * placeholder mapping to null. Render copies TextStyle into CssClass.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Private_Search_Class : DropDownList
    {
        #region 声明常量
        public const string TagID = "drop_Private_Search_Class";
        #endregion

        #region 声明构造函数
        public Private_Search_Class()
        {
            base.ID = TagID;
        }
        #endregion

        #region 重载函数
        /// <summary>
        /// Ignores any DataSource and does not call the base DataBind; each call clears and refills
        /// the items.
        /// </summary>
        public override void DataBind()
        {
            Items.Clear();
            Items.Add(new ListItem(NullToDisplay, string.Empty));
            IList<CategoryInfo> dataBind = ProductCatalog.GetMainCategories();
            foreach (CategoryInfo current in dataBind)
            {
                Items.Add(new ListItem(current.Name, current.CategoryId.ToString(CultureInfo.InvariantCulture)));
            }
            // Clears the list returned by GetMainCategories after the items have been copied out
            // of it.
            dataBind.Clear();
        }
        #endregion

        #region 定义属性，用于用户选择
        /// <summary>
        /// Evaluated when the control is constructed; NullToDisplay can replace it before DataBind
        /// runs.
        /// </summary>
        private string nullToDisplay = (string)HttpContext.GetGlobalResourceObject("SimpleSearch", "IDS_Label_PlaceSearch");
        public string NullToDisplay
        {
            get
            {
                return this.nullToDisplay;
            }
            set
            {
                this.nullToDisplay = value;
            }
        }
        /// <summary>
        /// Hides the base string property. Empty means the placeholder is chosen and yields null;
        /// "12" yields 12. A non-numeric value would make int.Parse throw.
        /// </summary>
        public int? SelectedValue
        {
            get
            {
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return null;
                }
                return new int?(int.Parse(base.SelectedValue));
            }
            set
            {
                if (value.HasValue)
                {
                    // When no item has this value, FindByValue gives null and IndexOf gives -1,
                    // which clears the selection just as a null value does.
                    this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                    return;
                }
                this.SelectedIndex = -1;
            }
        }
        /// <summary>
        /// The setter discards values, so the control is always named TagID from the constructor.
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
        #endregion

        #region 定义样式
        private string textStyle;
        #endregion

        #region 渲染函数
        protected override void Render(HtmlTextWriter writer)
        {
            // Applied at render, so a non-empty TextStyle overrides any CssClass set earlier.
            if (!string.IsNullOrEmpty(this.TextStyle))
            {
                this.CssClass = this.TextStyle;
            }
            base.Render(writer);
        }
        #endregion

        #region 显示样式

        public string TextStyle
        {
            get
            {
                return this.textStyle;
            }
            set
            {
                this.textStyle = value;
            }
        }
        #endregion

    }
}
