namespace Lanvoza.Web.Controls
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A grid column of tick boxes: each data row holds a CheckBox "checkboxCol" (found through
    /// row.FindControl("checkboxCol")), the header a box that ticks or clears every row of the form
    /// once RegisterClientCheckEvents has put its script on the page.
    /// </summary>
    public class CheckBoxColumn : DataControlField
    {
        public const string CheckBoxID = "checkboxCol";

        /// <summary>
        /// Puts the script of the header boxes on the page: a header box sets every "checkboxCol"
        /// box of the form to its own state.
        /// </summary>
        public static void RegisterClientCheckEvents(Page page, string formClientId)
        {
            string script = "function CheckBoxColumn_CheckAll(box) {\n"
                + "  var form = document.getElementById('" + HttpUtility.JavaScriptStringEncode(formClientId) + "') || document.forms[0];\n"
                + "  var inputs = form.getElementsByTagName('input');\n"
                + "  for (var i = 0; i < inputs.length; i++) {\n"
                + "    if (inputs[i].type == 'checkbox' && /\\$" + CheckBoxID + "$/.test(inputs[i].name || '')) { inputs[i].checked = box.checked; }\n"
                + "  }\n"
                + "}\n";
            page.ClientScript.RegisterClientScriptBlock(typeof(CheckBoxColumn), "CheckBoxColumn", script, true);
        }

        public override void InitializeCell(DataControlFieldCell cell, DataControlCellType cellType, DataControlRowState rowState, int rowIndex)
        {
            base.InitializeCell(cell, cellType, rowState, rowIndex);
            if (cellType == DataControlCellType.Header)
            {
                cell.Controls.Add(new LiteralControl("<input type=\"checkbox\" title=\"全选\" onclick=\"CheckBoxColumn_CheckAll(this)\" />" + HttpUtility.HtmlEncode(this.HeaderText)));
            }
            else if (cellType == DataControlCellType.DataCell)
            {
                CheckBox box = new CheckBox();
                box.ID = CheckBoxID;
                cell.Controls.Add(box);
            }
        }

        protected override DataControlField CreateField()
        {
            return new CheckBoxColumn();
        }
    }
}
