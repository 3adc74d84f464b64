/*
 * A Label that fills its own Text during data binding: it reads the member named by DataField from
 * the current data item and passes it through the optional Format string. NullToDisplay is shown
 * for null or DBNull. When DataField is empty, Text is left as it was.
 */
using System;
using System.Web.UI.WebControls;

namespace ASPNET.WebControls
{
    public class BindableLabel : Label
    {
        private string dataField;
        private string format;
        /// <summary>
        /// Defaults to a dash, so a missing value still renders something visible.
        /// </summary>
        private string nullToDisplay = "-";

        #region [属性]        

        /// <summary>
        /// 要绑定的数据的字段或属性
        /// </summary>
        public string DataField
        {
            get
            {
                return dataField;
            }
            set
            {
                dataField = value;
            }
        }
        /// <summary>
        /// 输出格式化字符,例如{0:yyyy-MM-dd}
        /// </summary>
        public string Format
        {
            get
            {
                return format;
            }
            set
            {
                format = value;
            }
        }
        /// <summary>
        /// 空值显示
        /// </summary>
		public string NullToDisplay
        {
            get
            {
                return nullToDisplay;
            }

            set
            {
                nullToDisplay = value;
            }
        }

        #endregion

        #region [方法]        

        protected override void OnDataBinding(EventArgs e)
        {
            // Called first, so any binding expressions on this label run before the DataField
            // value overwrites Text.
            base.OnDataBinding(e);
            if (!string.IsNullOrEmpty(DataField))
            {
                object fieldValue = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), DataField);
                // Null or DBNull values show NullToDisplay.
                if (fieldValue != null && fieldValue != DBNull.Value)
                {
                    // Format is a composite format string with the value as argument 0. For
                    // example, {0:0.00} with 3.5 gives 3.50, using the current culture's decimal
                    // separator.
                    Text = string.IsNullOrEmpty(Format) ? fieldValue.ToString() : string.Format(Format, fieldValue);
                }
                else
                {
                    Text = NullToDisplay;
                }
            }
        }

        #endregion
    }
}
