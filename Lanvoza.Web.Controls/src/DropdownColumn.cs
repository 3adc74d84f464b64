namespace Lanvoza.Web.Controls
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A grid column with a drop-down list in each data row: the items come from DataSource
    /// (DataTextField / DataValueField, by default the Name and RankId of user ranks) and the row's
    /// DataField value is chosen. SelectedValues gives the chosen value of each row, in row order.
    /// </summary>
    public class DropdownColumn : DataControlField
    {
        public const string DropDownListID = "dropdownCol";

        private object dataSource;

        public object DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                this.dataSource = value;
            }
        }

        public string DataField
        {
            get
            {
                object value = this.ViewState["DataField"];
                return (value == null) ? "UserRank" : (string) value;
            }
            set
            {
                this.ViewState["DataField"] = value;
            }
        }

        public string DataTextField
        {
            get
            {
                object value = this.ViewState["DataTextField"];
                return (value == null) ? "Name" : (string) value;
            }
            set
            {
                this.ViewState["DataTextField"] = value;
            }
        }

        public string DataValueField
        {
            get
            {
                object value = this.ViewState["DataValueField"];
                return (value == null) ? "RankId" : (string) value;
            }
            set
            {
                this.ViewState["DataValueField"] = value;
            }
        }

        /// <summary>
        /// The chosen value of each row of the grid the column stands in.
        /// </summary>
        public string[] SelectedValues
        {
            get
            {
                GridView grid = this.Control as GridView;
                if (grid == null)
                {
                    return new string[0];
                }
                string[] values = new string[grid.Rows.Count];
                for (int i = 0; i < grid.Rows.Count; i++)
                {
                    DropDownList list = grid.Rows[i].FindControl(this.ListID) as DropDownList;
                    values[i] = (list == null) ? null : list.SelectedValue;
                }
                return values;
            }
        }

        /// <summary>
        /// The id of the column's lists: a grid may hold more than one drop-down column (rank, price templet), so each
        /// column after the grid's first one adds its column index.
        /// </summary>
        private string ListID
        {
            get
            {
                GridView grid = this.Control as GridView;
                if (grid != null)
                {
                    foreach (DataControlField column in grid.Columns)
                    {
                        if (column is DropdownColumn && column != this)
                        {
                            return DropDownListID + grid.Columns.IndexOf(this);
                        }
                        if (column == this)
                        {
                            break;
                        }
                    }
                }
                return DropDownListID;
            }
        }

        public override void InitializeCell(DataControlFieldCell cell, DataControlCellType cellType, DataControlRowState rowState, int rowIndex)
        {
            base.InitializeCell(cell, cellType, rowState, rowIndex);
            if (cellType == DataControlCellType.DataCell)
            {
                DropDownList list = new DropDownList();
                list.ID = this.ListID;
                list.DataBinding += new EventHandler(this.list_DataBinding);
                cell.Controls.Add(list);
            }
        }

        private void list_DataBinding(object sender, EventArgs e)
        {
            DropDownList list = (DropDownList) sender;
            list.Items.Clear();
            if (this.DataSource == null)
            {
                return;
            }
            foreach (object item in (System.Collections.IEnumerable) this.DataSource)
            {
                list.Items.Add(new ListItem(Convert.ToString(DataBinder.Eval(item, this.DataTextField)), Convert.ToString(DataBinder.Eval(item, this.DataValueField))));
            }
            IDataItemContainer row = list.NamingContainer as IDataItemContainer;
            if ((row != null) && (row.DataItem != null))
            {
                ListItem selected = list.Items.FindByValue(Convert.ToString(DataBinder.Eval(row.DataItem, this.DataField)));
                if (selected != null)
                {
                    selected.Selected = true;
                }
            }
        }

        protected override DataControlField CreateField()
        {
            return new DropdownColumn();
        }
    }
}
