using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;

namespace ASPNET.WebControls {
    /// <summary>
    /// A control that TEMPLATE elements inside it to generate client side template string.
    /// </summary>
    [ToolboxItem(false)]
    public class ClientTemplate : Control {
        /// <summary>
        /// Text contained inside the client template
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue("")]
        public string Text {
            get {
                // Only a literal first child counts as template text; any other content reads as
                // an empty string.
                if (Controls.Count > 0 && Controls[0] is LiteralControl) {
                    return ((LiteralControl)Controls[0]).Text;
                }
                return "";
            }
            set {
                // Setting Text replaces all child controls with a single literal.
                Controls.Clear();
                Controls.Add(new LiteralControl(value));
            }
        }

        public override string ToString() {
            // Line breaks are removed and single quotes escaped so the pair fits in a one-line
            // quoted script array, e.g. ['id','text'].
            return "['" + ID + "','" + Text.Replace("\n", "").Replace("\r", "").Replace("'", "\\'") + "']";
        }
    }

    /// <summary>
    /// A collection of client template elements
    /// </summary>
    public class ClientTemplateCollection : CollectionBase {
        /// <summary>
        /// Accesses client template at the index
        /// </summary>
        /// <param name="index">index</param>
        /// <returns></returns>
        public ClientTemplate this[int index] {
            get { return (ClientTemplate)List[index]; }
        }

        /// <summary>
        /// Add a client template element to the collection 
        /// </summary>
        /// <param name="template">Client template to add</param>
        /// <returns></returns>
        public int Add(ClientTemplate template) {
            return List.Add(template);
        }

        /// <summary>
        /// Builds a script array of the templates' own arrays, e.g. [['a','x'],['b','y']]; an empty
        /// collection gives [].
        /// </summary>
        public override string ToString() {
            string[] tmp = new string[List.Count];
            for (int i = 0; i < tmp.Length; i++) {
                tmp[i] = List[i].ToString();
            }
            return "[" + string.Join(",", tmp) + "]";
        }
    }
} 
