/*
 * Makes a bound column whose data cells also get a checkbox with a fixed ID, so other code can
 * look it up in each row by that ID.
 */
using System.Web;
using System.Web.Security;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ASPNET.WebControls
{
    internal class CheckBoxField : BoundField
    {
        #region

        /// <summary>
        /// The constant is internal, so other classes in this assembly can find the checkbox by
        /// this ID.
        /// </summary>
        internal const string DataCellCheckBoxID = "checkboxCol";

        #endregion
        public override void InitializeCell(
            DataControlFieldCell cell,
            DataControlCellType cellType,
            DataControlRowState rowState,
            int rowIndex)
        {
            //无论如何，都要初始化Cell
            base.InitializeCell(cell, cellType, rowState, rowIndex);

            // Header and footer cells keep only the base content; only data cells get the checkbox
            // and a 5-pixel width.
            if (cellType == DataControlCellType.DataCell)
            {
                CheckBox oCheckBox = new CheckBox();
                oCheckBox.ID = DataCellCheckBoxID;
                cell.Controls.Add(oCheckBox);

                cell.Width = Unit.Pixel(5);
            }
        }
    }
}
