/*
 * A drop-down list whose DataBind clears it and adds only the optional blank entry, with the
 * selection read and written as an int.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management 
{

    public class ProductListDropDownList : DropDownList
    {
        /// <summary>
        /// These are plain fields rather than view state, so both settings last only for the
        /// current request.
        /// </summary>
        private bool allowNull = true;//是否允许为空，默认允许
        private string nullToDisplay = "";
       
        public override void DataBind()
        {
            Items.Clear();
            if (AllowNull)
            {
                Items.Add(new ListItem(NullToDisplay, string.Empty));
            }
        }
        public bool AllowNull
        {
            get { return allowNull; }
            set { allowNull = value; }
        }
        public string NullToDisplay//未选择时的显示文本
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }
        public new int SelectedValue
        {
            get
            {
                // With the blank entry selected or nothing selected, the value is empty and
                // int.Parse throws, so callers must make sure a numeric item is chosen.
                return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            set
            {
                base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.ToString(CultureInfo.InvariantCulture)));
            }
        }

    }
}
