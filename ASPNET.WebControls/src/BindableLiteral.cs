/*
 * A Literal that, during data binding, reads a named field from the current data item and shows
 * its value HTML-encoded, either as its plain string or through a composite format string.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNET.WebControls
{
    /// <summary>
    /// 可以绑定字段的文本控件
    /// </summary>
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:BindableLiteral runat=server></{0}:BindableLiteral>")]
    public class BindableLiteral : Literal
    {
        /// <summary>
        /// 设置关联字段
        /// </summary>
        private string dataField;
        /// <summary>
        /// 为空时的显示字符串（默认为破折号）
        /// </summary>
        private string nullToDisplay = "-";

        /// <summary>
        /// 绑定字段
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        [DefaultValue("")]
        [Description("与显示值绑定的数据字段名。")]
        public string DataField
        {
            get { return dataField; }
            set { dataField = value; }
        }

        /// <summary>
        /// 格式化字符串
        /// </summary>
        private string format;
        [Bindable(true)]
        [Category("Data")]
        [DefaultValue("")]
        [Description("可以格式化字符串数字格式")]
        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        [Bindable(true)]
        [Category("Data")]
        [DefaultValue("")]
        [Description("如果绑定的是空所显示字符")]
        public string NullToDisplay
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }

        /// <summary>
        /// 绑定包含在任何服务器控件中的数据表达式。在ASP.NET页框架将控件及其所有子控件绑定到指定的数据源时出现，该操作在整个页面上绑定数据源，将尽快调用 DataBinding 事件，并由ASP.NET服务器控件调用。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs</param>
        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            // With no DataField set, binding leaves Text as it came from markup or earlier code.
            if (!string.IsNullOrEmpty(DataField))
            {
                // Page.GetDataItem throws unless a data-bound container is binding at that moment,
                // so the control must sit inside a template such as a repeater item while DataBind
                // runs.
                object fieldValue = System.Web.UI.DataBinder.Eval(this.Page.GetDataItem(), DataField);
                // A null or DBNull value leaves Text unchanged rather than clearing it.
                if (fieldValue != null && fieldValue != DBNull.Value)
                {
                    // Format is a composite format string; with "{0:N2}" and a value of 1234.5
                    // under en-US culture, Text becomes "1,234.50". Encoding runs after
                    // formatting, so any markup in Format is escaped as well.
                    if (string.IsNullOrEmpty(Format))
                        this.Text = HttpUtility.HtmlEncode(fieldValue.ToString());
                    else
                        this.Text = HttpUtility.HtmlEncode(string.Format(Format, fieldValue));
                }
            }
        }
    }
}
