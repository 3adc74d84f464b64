/*
 * Item template for a DataList whose data items are image URL strings. InstantiateIn builds only
 * an empty two-row, one-cell table and hooks its DataBinding event. The content is added in that
 * handler, because the item's DataItem is available only during binding. Each item gets a
 * clickable thumbnail in the top cell and a Delete command button in the bottom cell.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNET.WebControls
{
    /// <summary>
    /// 自定义的模板类
    /// </summary>
    public class UploadListItemTemplate : ITemplate
    {
        private string deleteText;
        private string listItemCssClass;
        private string listItemStyle;
        private Unit listItemWidth;
        private Unit listItemHeight;

        /// <summary>
        /// These values are stored and applied to every item this template instantiates.
        /// </summary>
        public UploadListItemTemplate(string _deleteText, string _listItemCssClass, string _listItemStyle, Unit _listItemWidth, Unit _listItemHeight)
        {
            deleteText = _deleteText;
            listItemCssClass = _listItemCssClass;
            listItemStyle = _listItemStyle;
            listItemWidth = _listItemWidth;
            listItemHeight = _listItemHeight;
        }

        public void InstantiateIn(Control container)
        {
            Table table = new Table();
            table.Rows.Add(new TableRow());
            table.Rows[0].Cells.Add(new TableCell());
            table.Rows.Add(new TableRow());
            table.Rows[1].Cells.Add(new TableCell());

            table.DataBinding += new EventHandler(l_DataBinding);

            container.Controls.Add(table);
        }

        private void l_DataBinding(object sender, EventArgs e)
        {
            Table table = (Table)sender;
            // The table is added directly into the item, so its naming container is the
            // DataListItem. Used in any other container, this cast fails.
            DataListItem item = (DataListItem)table.NamingContainer;
            string dataItem = (string)item.DataItem;
            //新建一个div控件，用以包含ResizeableImage
            WebControl imageBox = new WebControl(HtmlTextWriterTag.Div);
            if (!string.IsNullOrEmpty(listItemCssClass))
            {
                imageBox.Attributes.Add("class", listItemCssClass);
            }
            if (!string.IsNullOrEmpty(listItemStyle))
            {
                imageBox.Attributes.Add("style", listItemStyle);
            }
            //缩略图显示控件
            ResizeableImage img = new ResizeableImage();
            img.Width = listItemWidth;
            img.Height = listItemHeight;
            img.ImageUrl = dataItem;
            img.Attributes.Add("style", "vertical-align:baseline;cursor:pointer;");
            // On click, the application path plus the item URL, encoded as a JavaScript string, is
            // passed to the page's ChangePreview function.
            img.Attributes.Add("onclick", "ChangePreview('" + HttpUtility.JavaScriptStringEncode(Utils.ApplicationPath + dataItem) + "');");
            imageBox.Controls.Add(img);

            //只是删除，不处理文件，因为前面无法确认是否要删除
            Button deletebutton = new Button();
            deletebutton.Text = deleteText;
            // The Delete command name makes the DataList raise its DeleteCommand event on
            // postback.
            deletebutton.CommandName = "Delete";
            // The client script is the Command entry of EventInfo.Events, filled with the handler
            // name, the command and the item URL as arguments 0 to 2.
            deletebutton.OnClientClick = string.Format(EventInfo.Events["Command"], "dlstItems_Command", "Delete", dataItem);

            // The top cell takes the same size as the thumbnail.
            table.Rows[0].Cells[0].Width = listItemWidth;
            table.Rows[0].Cells[0].Height = listItemHeight;
            table.Rows[0].Cells[0].Controls.Add(imageBox);
            table.Rows[1].Cells[0].Controls.Add(deletebutton);
        }
    }
}
