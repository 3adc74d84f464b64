/*
 * A GridView column that puts, in each data row, an image link to the edit page of that row's
 * group buy. The link is built when the cell is data-bound, from the row's GroupBuyId field and
 * the "admin_EditCommonGroupBuy" URL pattern.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Management
{
    public class GroupBuyEditColumn : DataControlField
    {
        public GroupBuyEditColumn()
            : base()
        { }

        /// <summary>
        /// Header and footer cells get only the base handling. Data cells subscribe to DataBinding
        /// because the row's DataItem can be read only during binding.
        /// </summary>
        public override void InitializeCell(DataControlFieldCell cell, DataControlCellType cellType, DataControlRowState rowState, int rowIndex)
        {
            base.InitializeCell(cell, cellType, rowState, rowIndex);
            if (null == cell)
            { throw new ArgumentNullException("cell"); }
            if (cellType == DataControlCellType.DataCell)
            {
                cell.DataBinding += new EventHandler(this.cell_DataBinding);
            }
        }

        private void cell_DataBinding(object sender, EventArgs e)
        {
            TableCell cell = (TableCell)sender;
            GridViewRow row = (GridViewRow)cell.NamingContainer;
            // Any failure while reading or converting GroupBuyId, or while formatting the URL, is
            // rethrown as the same generic exception. The original exception is not passed on.
            try
            {
                int groupBuyId = Convert.ToInt32(DataBinder.Eval(row.DataItem, "GroupBuyId"));
                string url = Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("admin_EditCommonGroupBuy", new object[] { groupBuyId });
                cell.Text = string.Format("<a href=\"{0}\"><img border=\"0\" src=\"{1}/admin/images/inout.gif\" alt=\"{2}\" /></a>", url, Lanvoza.SystemServices.Globals.ApplicationPath, "编辑团购活动");
            }
            catch
            {
                throw new Exception("Specified DataField was not found.");
            }
        }

        protected override DataControlField CreateField()
        {
            return new ProductEditColumn();
        }
    }
}
