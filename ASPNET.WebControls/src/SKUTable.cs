/*
 * Provides a web control for editing product SKU variants. Each variant is one combination of
 * option values across a list of named fields, with its own SKU code, stock and price. On each
 * request, LoadSKUs rebuilds the fields, option lists, variants and deleted combinations from
 * posted form values. SetSKUs can supply them from code instead. Callback commands from the
 * generated client scripts then add or remove fields, options or variants, and ProcessSKUs
 * regenerates the variant list as the cartesian product of the option lists. Render builds the
 * table from the resulting state and writes hidden inputs so the next postback can restore it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Globalization;
using Lanvoza.Commodities.Components;

namespace ASPNET.WebControls
{
    /// <summary>
    /// Fields and Options are parallel lists: Options[i] holds the option values for the field
    /// named Fields[i], and the two must stay aligned. SKUs holds the generated combinations.
    /// DeletedSKUs holds the string form of combinations the user removed, so later regeneration
    /// skips them.
    /// </summary>
    public class SKUTable : WebControl
    {
        private string noticeText = "[如果此商品有多种规格，您可以选择开启商品规格]";
        private string enableButtonText = "开启规格";
        private string addButtonText = "增加规格";
        private string closeButtonText = "关闭规格";
        private string closeConfirmText = "关闭规格将丢失当前已经编辑的规格数据，确定要关闭吗?";
        private string deleteButtonText = "删除";
        private string skuHeadText = "货号";
        private string stockHeadText = "库存";
        private string priceHeadText = "价格";

        /// <summary>
        /// These name formats are shared by the rendering helpers and by LoadSKUs, so both sides
        /// must use the same patterns. For a control with ID "Sku1", row 2 gives "Sku1_SKU_2", and
        /// that row's first option gives "Sku1_Option_2_0".
        /// </summary>
        private const string skuFormat = "{0}_SKU_{1}";
        private const string stockFormat = "{0}_Stock_{1}";
        private const string priceFormat = "{0}_Price_{1}";
        private const string optionFormat = "{0}_Option_{1}_{2}";
        private const string flagFormat = "{0}_Item_{1}";

        private Table skuTable;
        private WebControl btnEnabled;
        private WebControl noticeSpan;
        private WebControl header;
        private ArrayList Fields;
        private ArrayList Options;
        private ArrayList DeletedSKUs;
        private SKUItemCollection SKUs;
        /// <summary>
        /// Guards LoadSKUs so that posted data is read at most once per request, and so that it
        /// does not overwrite data already supplied through SetSKUs.
        /// </summary>
        private bool skuListLoaded;

        // Base Properties:
        #region
        private string noticeTextCssClass;
        private string enableButtonStyle;
        private string enableButtonCssClass;
        private string addButtonStyle;
        private string addButtonCssClass;
        private string closeButtonStyle;
        private string closeButtonCssClass;
        private string headerCssClass;
        private string tableHeaderRowCssClass;
        private string tableHeaderCellCssClass;
        private string tableItemRowCssClass;
        private string tableItemCellCssClass;
        #endregion

        /// <summary>
        /// All list state is rebuilt on each request. Nothing here is kept in view state, so it
        /// comes back only from the hidden form fields written by Render.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            skuListLoaded = false;
            DeletedSKUs = new ArrayList();
            SKUs = new SKUItemCollection();
            Fields = new ArrayList();
            Options = new ArrayList();
        }

        // Base properties
        #region
        public string DeleteButtonText
        {
            get { return deleteButtonText; }
            set { deleteButtonText = value; }
        }
        public string SkuHeadText
        {
            get { return skuHeadText; }
            set { skuHeadText = value; }
        }
        public string StockHeadText
        {
            get { return stockHeadText; }
            set { stockHeadText = value; }
        }
        public string PriceHeadText
        {
            get { return priceHeadText; }
            set { priceHeadText = value; }
        }


        public string TableHeaderRowCssClass
        {
            get { return tableHeaderRowCssClass; }
            set { tableHeaderRowCssClass = value; }
        }
        public string TableHeaderCellCssClass
        {
            get { return tableHeaderCellCssClass; }
            set { tableHeaderCellCssClass = value; }
        }
        public string TableItemRowCssClass
        {
            get { return tableItemRowCssClass; }
            set { tableItemRowCssClass = value; }
        }
        public string TableItemCellCssClass
        {
            get { return tableItemCellCssClass; }
            set { tableItemCellCssClass = value; }
        }
        public string NoticeText
        {
            get { return noticeText; }
            set { noticeText = value; }
        }
        public string NoticeTextCssClass
        {
            get { return noticeTextCssClass; }
            set { noticeTextCssClass = value; }
        }
        public string EnableButtonStyle
        {
            get { return enableButtonStyle; }
            set { enableButtonStyle = value; }
        }
        public string EnableButtonCssClass
        {
            get { return enableButtonCssClass; }
            set { enableButtonCssClass = value; }
        }
        public string EnableButtonText
        {
            get { return enableButtonText; }
            set { enableButtonText = value; }
        }
        public string AddButtonStyle
        {
            get { return addButtonStyle; }
            set { addButtonStyle = value; }
        }
        public string AddButtonCssClass
        {
            get { return addButtonCssClass; }
            set { addButtonCssClass = value; }
        }
        public string AddButtonText
        {
            get { return addButtonText; }
            set { addButtonText = value; }
        }
        public string CloseButtonStyle
        {
            get { return closeButtonStyle; }
            set { closeButtonStyle = value; }
        }
        public string CloseButtonCssClass
        {
            get { return closeButtonCssClass; }
            set { closeButtonCssClass = value; }
        }
        public string CloseButtonText
        {
            get { return closeButtonText; }
            set { closeButtonText = value; }
        }
        public string CloseConfirmText
        {
            get { return closeConfirmText; }
            set { closeConfirmText = value; }
        }
        public string HeaderCssClass
        {
            get { return headerCssClass; }
            set { headerCssClass = value; }
        }

        public int DefaultStock
        {
            get
            {
                // Falls back to 100 when nothing has been set. LoadSKUs uses this for any row
                // whose stock box was posted empty.
                return (ViewState["DefaultStock"] == null) ? 100 : (int)ViewState["DefaultStock"];
            }
            set
            {
                ViewState["DefaultStock"] = value;
            }
        }

        /// <summary>
        /// The script text placed after "javascript:" in the href of both the enable button and the
        /// add button.
        /// </summary>
        public string OnClientAddClick
        {
            get { return (string)ViewState["OnClientAddClick"]; }
            set { ViewState["OnClientAddClick"] = value; }
        }
        #endregion

        /// <summary>
        /// 获取控件关联的 PelvaZaItem的SKU值列表
        /// </summary>
        public SKUItemCollection GetSKUs()
        {
            // Loads the posted data first if this has not happened yet this request, so the caller
            // sees the current edited values.
            LoadSKUs();
            return SKUs;
        }

        /// <summary>
        /// 设置控件关联的 PelvaZaItem的SKU值列表。
        /// </summary>
        public void SetSKUs(SKUItemCollection _skus)
        {
            // Field names are taken only from the first item's keys, so every item is expected to
            // carry the same keys in the same order. An empty collection leaves Fields and Options
            // empty.
            SKUs = _skus;

            // clear original data:
            Fields.Clear();
            Options.Clear();
            DeletedSKUs.Clear();

            if (SKUs.Count > 0)
            {
                // refill SKU name list:
                foreach (string skuName in SKUs[0].SkuValues.AllKeys)
                {
                    Fields.Add(skuName);
                }
            }
            // Options is cleared above because LoadOptions appends one list per field. Marking the
            // list loaded stops LoadSKUs from later replacing this data with form values.
            LoadOptions();
            skuListLoaded = true;
        }

        public override ControlCollection Controls
        {
            get
            {
                // Ensures the child controls exist before any caller reads or changes the
                // collection.
                EnsureChildControls();
                return base.Controls;
            }
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            // Posted values must be loaded before the children are built, because Render later
            // decides what to show from SKUs.
            LoadSKUs();

            btnEnabled = new WebControl(HtmlTextWriterTag.A);
            btnEnabled.Controls.Add(new LiteralControl(EnableButtonText));
            if (!string.IsNullOrEmpty(EnableButtonCssClass))
                btnEnabled.Attributes.Add("class", EnableButtonCssClass);
            if (!string.IsNullOrEmpty(EnableButtonStyle))
                btnEnabled.Attributes.Add("style", EnableButtonStyle);
            // The enable button runs the same client script as the add button. It is only rendered
            // while no variants exist.
            btnEnabled.Attributes.Add("href", "javascript:" + OnClientAddClick);

            noticeSpan = new WebControl(HtmlTextWriterTag.Span);
            noticeSpan.Controls.Add(new LiteralControl("&nbsp;" + NoticeText));
            if (!string.IsNullOrEmpty(NoticeTextCssClass))
                noticeSpan.Attributes.Add("class", NoticeTextCssClass);

            Controls.Add(btnEnabled);
            Controls.Add(noticeSpan);

            // The header holds the add and close buttons. It is rendered only when at least one
            // variant exists.
            header = CreateHeader();

            skuTable = new Table();

            WebControl btnAdd = new WebControl(HtmlTextWriterTag.A);
            btnAdd.Controls.Add(new LiteralControl(AddButtonText));
            if (!string.IsNullOrEmpty(AddButtonCssClass))
                btnAdd.Attributes.Add("class", AddButtonCssClass);
            if (!string.IsNullOrEmpty(AddButtonStyle))
                btnAdd.Attributes.Add("style", AddButtonStyle);
            btnAdd.Attributes.Add("href", "javascript:" + OnClientAddClick);

            WebControl btnClose = new WebControl(HtmlTextWriterTag.A);
            btnClose.Controls.Add(new LiteralControl(CloseButtonText));
            if (!string.IsNullOrEmpty(CloseButtonCssClass))
                btnClose.Attributes.Add("class", CloseButtonCssClass);
            if (!string.IsNullOrEmpty(CloseButtonStyle))
                btnClose.Attributes.Add("style", CloseButtonStyle);
            // Calls the generated Close function with alertFlag true, so the user is asked to
            // confirm with CloseConfirmText before the Close callback runs.
            btnClose.Attributes.Add("href", "javascript:" + this.ID + "_Close(true);");

            if (!string.IsNullOrEmpty(HeaderCssClass))
                header.Attributes.Add("class", HeaderCssClass);

            header.Controls.Add(btnAdd);
            header.Controls.Add(new LiteralControl("&nbsp;"));
            header.Controls.Add(btnClose);

            skuTable.Width = Width;
            if (!string.IsNullOrEmpty(CssClass))
                skuTable.CssClass = CssClass;

            Controls.Add(header);
            Controls.Add(skuTable);
        }

        private WebControl CreateHeader()
        {

            WebControl _header = new WebControl(HtmlTextWriterTag.Div);
            if (!string.IsNullOrEmpty(HeaderCssClass))
                _header.Attributes.Add("class", HeaderCssClass);
            // Gives the header div the same width as the control, so it lines up with the table,
            // which also takes Width.
            _header.Style.Add(HtmlTextWriterStyle.Width, this.Width.ToString());

            return _header;
        }

        /// <summary>
        /// Builds one list of distinct values per field, in order of first appearance. For example,
        /// items {Red,S},{Red,M},{Blue,S} give [Red,Blue] and [S,M]. The lists are appended, so
        /// callers clear Options first.
        /// </summary>
        private void LoadOptions()
        {
            ArrayList options;
            foreach (String field in Fields)
            {
                options = new ArrayList();
                foreach (SKUItem item in SKUs)
                {
                    if (!options.Contains(item.SkuValues[field]))
                        options.Add(item.SkuValues[field]);
                }
                Options.Add(options);
            }
        }

        /// <summary>
        /// 读取前端页面传来的SKU和option数据，加载到SKUs, Fields等列表中
        /// </summary>
        private void LoadSKUs()
        {
            // Returns early once data is loaded, so repeated calls from CreateChildControls and
            // GetSKUs cost nothing and cannot undo changes made by callbacks.
            if (skuListLoaded) return;

            if (!string.IsNullOrEmpty(Context.Request.Form[this.ID + "_Fields"]))
            {
                // Fields must be restored before the rows are read, because each posted option
                // value is keyed by Fields[j].
                Fields = (ArrayList)Utils.ConvertToObject(Context.Request.Form[this.ID + "_Fields"], typeof(ArrayList));
            }

            string skuFlag, skuName, stockName, priceName, optionName;
            int index = 0;
            // Rows are read from index 0 upward and reading stops at the first missing flag field,
            // so row indices must be contiguous. A gap drops every row after it.
            SKUs.Clear();

            while (true)
            {
                skuFlag = string.Format(flagFormat, this.ID, index);
                skuName = string.Format(skuFormat, this.ID, index);
                stockName = string.Format(stockFormat, this.ID, index);
                priceName = string.Format(priceFormat, this.ID, index);

                if (string.IsNullOrEmpty(Context.Request.Form[skuFlag]))
                    break;

                SKUItem item = new SKUItem();
                item.SKU = Context.Request.Form[skuName];

                int stock;
                if (!string.IsNullOrEmpty(Context.Request.Form[stockName]))
                {
                    // A non-empty value that does not parse leaves Stock at whatever the new item
                    // already holds. Only an empty box takes DefaultStock.
                    if (int.TryParse(Context.Request.Form[stockName], out stock))
                        item.Stock = stock;
                }
                else
                    item.Stock = DefaultStock;

                decimal price;
                // Price has no fallback: an empty or unparsable value leaves the new item's price
                // unchanged.
                if (!string.IsNullOrEmpty(Context.Request.Form[priceName]))
                {
                    if (decimal.TryParse(Context.Request.Form[priceName], out price))
                        item.Price = price;
                }

                int j = 0;
                while (true)
                {
                    // Option inputs are read in column order until one is missing or empty. Column
                    // j maps to Fields[j].
                    optionName = string.Format(optionFormat, this.ID, index, j);

                    if (string.IsNullOrEmpty(Context.Request.Form[optionName]))
                        break;

                    item.SkuValues.Add((string)Fields[j], Context.Request.Form[optionName]);
                    j++;
                }

                SKUs.Add(item);
                index++;
            }

            Options.Clear();
            // Option lists are derived again from the loaded rows rather than posted separately.
            LoadOptions();

            if (!string.IsNullOrEmpty(Context.Request.Form[this.ID + "_Deleted"]))
            {
                // Restores the removed combinations so that ProcessSKUs keeps skipping them across
                // postbacks.
                DeletedSKUs = (ArrayList)Utils.ConvertToObject(Context.Request.Form[this.ID + "_Deleted"], typeof(ArrayList));
            }

            skuListLoaded = true;
        }

        private TableCell CreateHeadCell()
        {
            TableCell cell = new TableCell();
            if (!string.IsNullOrEmpty(TableHeaderCellCssClass))
                cell.CssClass = TableHeaderCellCssClass;
            return cell;
        }

        /// <summary>
        /// Adds the header row. Its columns are the SKU code, one per field, stock, price, and an
        /// empty column for the delete buttons. BuildItems must add cells in this same order.
        /// </summary>
        private void InitTableHeader()
        {
            TableRow row = new TableRow();
            if (!string.IsNullOrEmpty(TableHeaderRowCssClass))
                row.CssClass = TableHeaderRowCssClass;

            TableCell cell = CreateHeadCell();
            cell.Text = SkuHeadText;

            row.Cells.Add(cell);

            foreach (String field in Fields)
            {
                cell = CreateHeadCell();
                cell.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
                // The field name is HTML-encoded for display, while the delete link gets the
                // JavaScript-escaped form of it.
                cell.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(field)));
                cell.Controls.Add(CreateDeleteFieldButton(field));
                row.Cells.Add(cell);
            }

            cell = CreateHeadCell();
            cell.Text = StockHeadText;
            row.Cells.Add(cell);

            cell = CreateHeadCell();
            cell.Text = PriceHeadText;
            row.Cells.Add(cell);

            cell = CreateHeadCell();
            row.Cells.Add(cell);
            skuTable.Rows.Add(row);

        }

        // delete option field
        private WebControl CreateDeleteFieldButton(String fieldName)
        {
            WebControl result = new WebControl(HtmlTextWriterTag.A);
            result.Controls.Add(new LiteralControl("[×]"));
            result.Attributes.Add("href", "javascript:" + this.ID + "_DeleteField('" + JsStringLiteral(fieldName) + "');");

            return result;
        }

        /// <summary>
        /// JavaScriptStringEncode escapes quotes and other characters for a quoted JavaScript
        /// string. The added % replacement matters because the result is also placed in javascript:
        /// hrefs, where percent sequences can be URL-decoded before the script runs.
        /// </summary>
        private static string JsStringLiteral(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value).Replace("%", "\\u0025");
        }

        /// <summary>
        /// The id and name both follow skuFormat, so LoadSKUs can read the box back after a
        /// postback by its row index.
        /// </summary>
        private WebControl CreateSKUTextBox(int index)
        {
            WebControl result = CreateTextBox();
            string name = string.Format(skuFormat, this.ID, index.ToString(CultureInfo.InvariantCulture));
            result.Attributes.Add("id", name);
            result.Attributes.Add("name", name);

            return result;
        }

        private WebControl CreateStockTextBox(int index)
        {
            WebControl result = CreateTextBox();
            string name = string.Format(stockFormat, this.ID, index.ToString(CultureInfo.InvariantCulture));
            result.Attributes.Add("id", name);
            result.Attributes.Add("name", name);
            return result;
        }

        private WebControl CreatePriceTextBox(int index)
        {
            WebControl result = CreateTextBox();
            string name = string.Format(priceFormat, this.ID, index.ToString(CultureInfo.InvariantCulture));
            result.Attributes.Add("id", name);
            result.Attributes.Add("name", name);
            return result;
        }

        private WebControl CreateTextBox()
        {
            WebControl result = new WebControl(HtmlTextWriterTag.Input);
            result.Attributes.Add("type", "text");
            // Written as a plain HTML width attribute, not as a CSS style.
            result.Attributes.Add("width", "100%");
            return result;
        }

        /// <summary>
        /// Rows are built in the order of SKUs, and each row index i is used in the names of that
        /// row's inputs. LoadSKUs reads them back with the same index.
        /// </summary>
        private void BuildItems()
        {
            int j;
            string optionString;
            SKUItem item;
            for (int i = 0; i < SKUs.Count; i++)
            {
                item = SKUs[i];
                TableRow row = CreateItemRow();

                TableCell cell = CreateItemCell();
                WebControl textbox = CreateSKUTextBox(i);
                textbox.Attributes.Add("value", item.SKU);
                cell.Controls.Add(textbox);

                // The hidden flag field marks this row as present. LoadSKUs stops at the first
                // index without one.
                cell.Controls.Add(CreateFlagField(i));
                row.Cells.Add(cell);

                j = 0;
                optionString = "";
                // Each option value is shown HTML-encoded and also posted in a hidden field
                // numbered j. LoadSKUs maps j back to Fields[j], so the key order of SkuValues
                // must match Fields.
                foreach (string option in item.SkuValues.AllKeys)
                {
                    cell = CreateItemCell();
                    cell.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
                    cell.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(item.SkuValues[option])));
                    cell.Controls.Add(CreateOptionField(i, j, item.SkuValues[option]));
                    optionString = optionString + item.SkuValues[option] + ",";
                    j++;
                    row.Cells.Add(cell);
                }

                // Drops the trailing comma, so values Red and XL give "Red,XL". DeleteSKU later
                // splits this string on commas.
                if (optionString.Length > 0)
                {
                    optionString = optionString.Substring(0, optionString.Length - 1);
                }

                cell = CreateItemCell();
                textbox = CreateStockTextBox(i);
                // A negative stock shows as an empty box, and 0 shows as "0".
                textbox.Attributes.Add("value", item.Stock >= 0 ? item.Stock.ToString(CultureInfo.InvariantCulture) : "");
                cell.Controls.Add(textbox);
                row.Cells.Add(cell);

                cell = CreateItemCell();
                textbox = CreatePriceTextBox(i);
                // Only a positive price is shown, with two decimals, so 12.5 becomes "12.50". A
                // price of zero shows as an empty box.
                textbox.Attributes.Add("value", item.Price > 0 ? item.Price.ToString("N2") : "");
                cell.Controls.Add(textbox);
                row.Cells.Add(cell);

                cell = CreateItemCell();
                cell.Controls.Add(CreateDeleteSKUButton(optionString));
                row.Cells.Add(cell);
                skuTable.Rows.Add(row);

            }
        }

        private WebControl CreateDeleteSKUButton(string options)
        {
            WebControl result = new WebControl(HtmlTextWriterTag.Input);

            result.Attributes.Add("type", "button");
            result.Attributes.Add("value", DeleteButtonText);
            // Sends the comma-joined option values of this row. The server side splits them and
            // looks up the matching variant.
            result.Attributes.Add("onclick", this.ID + "_DeleteSKU('" + JsStringLiteral(options) + "')");

            return result;
        }

        private TableCell CreateItemCell()
        {
            TableCell cell = new TableCell();
            if (!string.IsNullOrEmpty(TableItemCellCssClass))
                cell.CssClass = TableItemCellCssClass;

            return cell;
        }

        private TableRow CreateItemRow()
        {
            TableRow row = new TableRow();
            if (!string.IsNullOrEmpty(TableItemRowCssClass))
                row.CssClass = TableItemRowCssClass;
            return row;
        }

        private WebControl CreateOptionField(int r, int c, string v)
        {
            WebControl option = new WebControl(HtmlTextWriterTag.Input);
            // The name encodes row r and column c, for example "Sku1_Option_3_1", which LoadSKUs
            // uses to rebuild SkuValues in the right column order.
            string name = string.Format(optionFormat, this.ID, r.ToString(CultureInfo.InvariantCulture), c.ToString(CultureInfo.InvariantCulture));
            option.Attributes.Add("id", name);
            option.Attributes.Add("name", name);
            option.Attributes.Add("value", v);
            option.Attributes.Add("type", "hidden");
            return option;
        }

        private WebControl CreateFlagField(int index)
        {
            WebControl option = new WebControl(HtmlTextWriterTag.Input);
            string name = string.Format(flagFormat, this.ID, index.ToString(CultureInfo.InvariantCulture));
            option.Attributes.Add("id", name);
            option.Attributes.Add("name", name);
            // The value is just the row index. LoadSKUs only checks that it is non-empty.
            option.Attributes.Add("value", index.ToString(CultureInfo.InvariantCulture));
            option.Attributes.Add("type", "hidden");
            return option;
        }

        /// <summary>
        /// Table rows are built here rather than in CreateChildControls, so the table reflects any
        /// changes made by a callback earlier in this request.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (SKUs.Count > 0)
            {
                header.RenderControl(writer);
                InitTableHeader();
                BuildItems();
                skuTable.RenderControl(writer);

                // hidden save fileds:
                writer.AddAttribute("id", this.ID + "_Fields");
                writer.AddAttribute("name", this.ID + "_Fields");
                writer.AddAttribute("value", Utils.ConvertToString(Fields));
                writer.AddAttribute("type", "hidden");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }
            else
            {
                // With no variants, only the enable button and the notice are shown.
                btnEnabled.RenderControl(writer);
                noticeSpan.RenderControl(writer);
            }

            // deleted sku hidden fields:
            if (DeletedSKUs.Count > 0)
            {
                writer.AddAttribute("id", this.ID + "_Deleted");
                writer.AddAttribute("name", this.ID + "_Deleted");
                writer.AddAttribute("value", Utils.ConvertToString(DeletedSKUs));
                writer.AddAttribute("type", "hidden");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }

            // The client functions must exist whenever the control renders, because its links and
            // buttons call them.
            RegisterScript();
        }

        public void CallBackTrigger(CallBack callback, CallBackEventArgs e)
        {
            string fieldName;
            string[] options;

            // e.Parameter selects the command and e.Parameters[1] onward carry its arguments.
            // These match the calls in the scripts from RegisterScript. An unknown command changes
            // nothing.
            switch (e.Parameter)
            {
                case "AddField":
                    fieldName = e.Parameters[1];
                    // Options arrive as one comma-separated string. Empty entries, for example
                    // from "Red,,Blue", are filtered later.
                    options = e.Parameters[2].Split(new char[] { ',' });

                    // An existing field name adds new options to that field, while a new name adds
                    // a field.
                    if (Fields.Contains(fieldName)) // 追加
                    {
                        AppendOptions(fieldName, options);
                    }
                    else
                    {
                        AddField(fieldName, options);
                    }
                    break;
                case "DeleteField":
                    DeleteField(e.Parameters[1]);
                    break;
                case "DeleteSKU":
                    options = e.Parameters[1].Split(new char[] { ',' });
                    DeleteSKU(options);
                    break;
                case "Close":
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Empty option strings are dropped. If none remain, the field is not added at all.
        /// Otherwise every combination is regenerated with flush true, which discards entered SKU
        /// codes, stock and prices. For example, adding Size [S,M] to Color [Red,Blue] yields four
        /// variants.
        /// </summary>
        private void AddField(string fieldName, string[] options)
        {
            ArrayList nonEmptyOptions = new ArrayList();
            foreach (string fieldoption in options)
            {
                if (!string.IsNullOrEmpty(fieldoption))
                    nonEmptyOptions.Add(fieldoption);
            }
            if (nonEmptyOptions.Count > 0)
            {
                Fields.Add(fieldName);
                Options.Add(nonEmptyOptions);
                ProcessSKUs(true);
            }
        }

        private void DeleteField(string fieldName)
        {
            // The matching option list is removed first, while the field's index can still be
            // found, so Fields and Options stay aligned.
            Options.RemoveAt(Fields.IndexOf(fieldName));
            Fields.Remove(fieldName);
            if (Fields.Count == 0)
            {
                // Removing the last field empties the variant list. Render then falls back to
                // showing the enable button.
                SKUs.Clear();
                DeletedSKUs.Clear();
            }
            else
            {
                ProcessSKUs(true);
            }
        }

        private void AppendOptions(string fieldName, string[] options)
        {
            bool modified = false;
            // Changes this field's option list in place. Values already in the list and empty
            // strings are ignored.
            ArrayList fieldOptions = (ArrayList)Options[Fields.IndexOf(fieldName)];
            foreach (string fieldoption in options)
            {
                if (!string.IsNullOrEmpty(fieldoption) && !fieldOptions.Contains(fieldoption))
                {
                    fieldOptions.Add(fieldoption);
                    modified = true;
                }
            }

            if (modified)
            {
                // Regenerates without flushing, so existing combinations keep their SKU code,
                // stock and price and only the new combinations start empty.
                ProcessSKUs(false);
            }
        }

        private void DeleteSKU(string[] options)
        {
            // Looks up the variant by its option values. If there is no match, nothing changes.
            int index = SKUs.IndexOf(options);
            if (index >= 0)
            {
                // Records the removed combination so that ProcessSKUs, here and on later requests,
                // does not generate it again.
                DeletedSKUs.Add(SKUs[index].ToSKUString());
                SKUs.RemoveAt(index);

                // for one-field skus:
                if (options.Length == 1)
                {
                    ((ArrayList)Options[0]).Remove(options[0]);
                }
                ProcessSKUs(false);
            }
        }

        private void Close()
        {
            // Resets everything. The next render shows the enable button and writes no hidden
            // fields.
            Fields.Clear();
            Options.Clear();
            SKUs.Clear();
            DeletedSKUs.Clear();
        }


        /// <summary>
        /// Rebuilds SKUs as every combination of the option lists, minus deleted ones. When flush
        /// is false, the old items are cloned first so their SKU, stock and price can be copied
        /// onto the matching new combinations.
        /// </summary>
        private void ProcessSKUs(bool flush)
        {
            SKUItemCollection OriginalSKUs = null;

            if (!flush && SKUs.Count > 0)
                OriginalSKUs = SKUs.Clone();

            SKUs.Clear();

            Stack skuStack = new Stack();

            // Options are reversed because the Stack used by Traverse is copied top-first. For
            // Fields [Color,Size], the traversal pushes a size and then a color, and CopyTo yields
            // [color,size], which lines up with Fields[0] and Fields[1].
            if (Options.Count > 1)
            {
                //先反转，以免“产品信息、颜色”形式的排序置换
                ArrayList rotatedOptions = new ArrayList();

                for (int i = Options.Count - 1; i >= 0; i--)
                {
                    rotatedOptions.Add(Options[i]);
                }

                Traverse(rotatedOptions, 0, (ArrayList)rotatedOptions[0], skuStack);
                rotatedOptions.Clear();
            }
            else //单级选项
            {
                // A single list needs no reversal, because the stack then holds one value.
                Traverse(Options, 0, (ArrayList)Options[0], skuStack);
            }

            // copy value to new item list:
            if (OriginalSKUs != null && OriginalSKUs.Count > 0)
            {
                SKUItem newItem;
                foreach (SKUItem item in OriginalSKUs)
                {
                    // Each earlier variant is found among the regenerated ones, and its entered
                    // values are copied onto that new item.
                    newItem = SKUs[SKUs.IndexOf(item)];
                    newItem.SKU = item.SKU;
                    newItem.Stock = item.Stock;
                    newItem.Price = item.Price;
                }
            }
        }

        /// <summary>
        /// Depth-first walk. At each level, every value of nodeList is pushed onto the stack, and
        /// the walk recurses into the next list in root. At the last level the stack holds one
        /// value per list and becomes a new item, unless its string form is in DeletedSKUs. With
        /// [S,M] and [Red,Blue], four items are produced.
        /// </summary>
        private void Traverse(ArrayList root, int depthCounter, ArrayList nodeList, Stack stack)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                string node = (string)nodeList[i];

                stack.Push(node);
                if (depthCounter >= root.Count - 1)
                {
                    string[] skeys = new string[root.Count];

                    //从栈顶开始弹出元素
                    stack.CopyTo(skeys, 0);

                    SKUItem skvalue = new SKUItem();

                    for (int k = 0; k < skeys.Length; k++)
                    {
                        skvalue.SkuValues.Add((String)Fields[k], skeys[k]);
                    }

                    // skip deleted SKU:
                    if (!DeletedSKUs.Contains(skvalue.ToSKUString()))
                        SKUs.Add(skvalue);
                }
                else
                {
                    int tempDepthCounter = depthCounter + 1;
                    ArrayList tempNodeList = (ArrayList)root[tempDepthCounter];
                    Traverse(root, tempDepthCounter, tempNodeList, stack);
                }
                // Popping after each branch returns the stack to its depth before this value, so
                // sibling values reuse the same prefix.
                stack.Pop();
            }
        }

        /// <summary>
        /// Returns the ID of the nearest CallBack ancestor, or an empty string when there is none.
        /// The generated scripts use this ID as the name of the client object whose callback method
        /// they call.
        /// </summary>
        private string GetCallBackID()
        {
            Control ancestor = this;

            while (ancestor.Parent != null)
            {
                ancestor = ancestor.Parent;
                if (ancestor is CallBack)
                    return ancestor.ID;
            }

            return string.Empty;
        }

        private void RegisterScript()
        {
            string callbackID = GetCallBackID();
            // The registration key includes the control ID, so each instance registers its scripts
            // once per page. The ID prefix on every function keeps several instances on one page
            // from clashing.
            if (!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(), this.ID + "SKUScripts"))
            {
                StringBuilder js = new StringBuilder();
                js.Append("<script type=\"text/javascript\">").Append(Environment.NewLine);

                // alertFlag lets a caller skip the confirmation prompt. The close button always
                // passes true.
                js.Append("function " + this.ID + "_Close(alertFlag) {if (alertFlag){if (!confirm(\"" + CloseConfirmText + "\")) return; }" + callbackID + ".callback(\"Close\");}").Append(Environment.NewLine);
                js.Append("function " + this.ID + "_DeleteField(fieldname) { " + callbackID + ".callback(\"DeleteField\", fieldname); }").Append(Environment.NewLine);
                js.Append("function " + this.ID + "_DeleteSKU(options) {  " + callbackID + ".callback(\"DeleteSKU\", options); }").Append(Environment.NewLine);
                js.Append("function " + this.ID + "_AddField(field, options) {  " + callbackID + ".callback(\"AddField\", field, options); }").Append(Environment.NewLine);

                js.Append("</script>").Append(Environment.NewLine);

                Page.ClientScript.RegisterStartupScript(Page.GetType(), this.ID + "SKUScripts", js.ToString(), false);
            }
        }
    }
}
