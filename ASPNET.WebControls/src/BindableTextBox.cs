using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNET.WebControls {
    /// <summary>
    /// A text box that supports direct data binding using a specific field
    /// </summary>
    public class BindableTextBox : TextBox {
        private string dataField;
        private string format;
        
        /// <summary>
        /// Name of data field to bind
        /// </summary>
        public string DataField {
            get { return dataField; }
            set { dataField = value; }
        }

        /// <summary>
        /// Format to apply in binding. If this is a null or empty string, input will be binded "as-is"; otherwise,
        /// input will be formatted in string.Format(Format, input)
        /// </summary>
        public string Format {
            get { return format; }
            set { format = value; }
        }

        protected override void OnDataBinding(EventArgs e) {
            base.OnDataBinding(e);
            // With no DataField the control binds nothing and keeps its current Text.
            if (!string.IsNullOrEmpty(DataField)) {
                // Evaluated against the current data item, so the box must sit inside a data-bound
                // container's item.
                object databindValue = DataBinder.Eval(Page.GetDataItem(), DataField);
                // Null and DBNull leave Text unchanged rather than clearing it.
                if (databindValue != null && databindValue != DBNull.Value)
                    Text = string.IsNullOrEmpty(Format) ? databindValue.ToString() : string.Format(Format, databindValue);
            }
        }
    }
}
